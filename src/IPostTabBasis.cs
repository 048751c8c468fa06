/// <summary>
/// Declares three parameterless void calls for a post tab: Initialize, Release and AcceptPostAll.
/// </summary>
public interface IPostTabBasis
{
    void Initialize();
    void Release();
    void AcceptPostAll();
}
