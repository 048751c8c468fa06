/// <summary>
/// Takes an ArrayList and an index; ref lets it replace the caller's dictionary and sort list.
/// </summary>
public delegate void DelegateAddContentsList(System.Collections.ArrayList _contentsList, ref System.Collections.Generic.Dictionary<object, ZpParameter> _dicContents, ref System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<object, object>> _sortList, int _nIndex);
