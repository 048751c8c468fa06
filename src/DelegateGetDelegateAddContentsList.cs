/// <summary>
/// Returns a DelegateAddContentsList callback chosen by an int index.
/// </summary>
public delegate DelegateAddContentsList DelegateGetDelegateAddContentsList(int _nIndex);
