/*
 * Loads a table of named long constants into app and returns them by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVConstValueInfo : ZpCSVLoadBase<Dictionary<string, long>> 
{
    public bool TryGetValue(string _key, out long _value)
    {
        bool success = app.TryGetValue(_key, out _value);

        return success;
    }

    /// <summary>
    /// Returns 0 when the key is missing, the same as a stored 0.
    /// </summary>
    public long GetValue(string _key)
    {
        long value = 0;
        if (app.ContainsKey(_key))
        {
            value = app[_key];
        }

        return value;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_ConstvalueTable");
        RegisterData("cs_ConstvalueTable", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<string, long>();

        for (int i = 1; i < Info_Row; ++i)
        {
            string type = parser.getTok(0);
            parser.getTok(0);

            // long.Parse uses the current culture and throws on non-numeric text; each token read
            // is paired with a getTok call whose result is dropped.
            long value = long.Parse(parser.getTok(0));
            parser.getTok(0);

            // A repeated name makes Add throw.
            app.Add(type, value);
        }

        isLoaded = true;
        return true;
    }
}
