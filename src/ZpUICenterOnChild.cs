/// <summary>
/// The league screen's centring of its class list: the NGUI one.
/// </summary>
public class ZpUICenterOnChild : UICenterOnChild
{
}
