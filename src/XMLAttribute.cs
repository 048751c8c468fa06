/*
 * Holds a [Serializable] name/value pair. The two-argument constructor cuts the value at the first
 * "//", and the name-only constructor leaves the value empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public struct XMLAttribute
{
    const string m_ConstCOMMENTS = "//";

    public string name;
    public string value;

    /// <summary>
    /// value에서 "//" 이후의 내용은 주석으로 보고 제거한다.
    /// </summary>
    public XMLAttribute(string name, string value) {
        this.name = name;
        this.value = string.Empty;
        this.value = RemoveCommensts(value);
    }

    public XMLAttribute(string name) {
        this.name = name;
        this.value = string.Empty;
    }

    #region System.Object members

    public override string ToString() {
        return value;
    }

    #endregion

    /// <summary>
    /// Keeps everything before the first "//" and leaves trailing spaces, so "12 // speed" becomes
    /// "12 ".
    /// </summary>
    string RemoveCommensts(string InString) {
        int indexOfComments = InString.IndexOf(m_ConstCOMMENTS);
        if (indexOfComments > -1) {
            InString = InString.Remove(indexOfComments);
        }
        return InString;
    }

}
