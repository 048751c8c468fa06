/*
 * Loads a table of named float constants into app and returns them by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVConstFloatInfo : ZpCSVLoadBase<Dictionary<string, float>>
{
    public bool TryGetValue(string _key , out float _value )
    {
        bool success = app.TryGetValue(_key, out _value);

        return success;
    }

    /// <summary>
    /// Returns 0 for a missing key, which cannot be told apart from a stored 0; use TryGetValue
    /// when that matters.
    /// </summary>
    public float GetValue(string _key)
    {
        float value = 0f;

        app.TryGetValue( _key, out value);

        return value;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_ConstFloatTable");
        RegisterData("cs_ConstFloatTable", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<string, float>();

        for (int i = 1; i < Info_Row; ++i)
        {
            // The name token and the value token are each followed by a getTok call whose result
            // is dropped. InvariantCulture makes the value read with a dot as the decimal
            // separator, whatever the device locale.
            string type = parser.getTok(0);
            parser.getTok(0);
             
            // float.Parse throws on unreadable text.
            float value = float.Parse( parser.getTok(0), System.Globalization.CultureInfo.InvariantCulture );
            parser.getTok(0);

            // A repeated name makes Add throw.
            app.Add(type, value);
        }

        isLoaded = true;
        return true;
    }
}
