/// <summary>
/// The arguments of a broadcast, a dialog or a coroutine held as one object: the values in the
/// order given, read by index.
/// </summary>
public class ZpParameter
{
	private object[] m_Params;

	public ZpParameter(params object[] args)
	{
		m_Params = args ?? new object[] { null };
	}

	public object this[int index]
	{
		get { return m_Params[index]; }
	}

	public int Length()
	{
		return m_Params.Length;
	}

	public object[] Parameter
	{
		get { return m_Params; }
	}
}
