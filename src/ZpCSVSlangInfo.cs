/*
 * Loads a slang word list from a local CSV into a ZpSlangFilter and exposes its Filter method;
 * each row supplies one word to AddSlang.
 */
using UnityEngine;

////////////////////////////////////////////////////////
// 은어 리소스 정보를 관리하는 클래스이다.
////////////////////////////////////////////////////////
public class ZpCSVSlangInfo : ZpCSVLoadBase<ZpSlangFilter>
{
    public ZpCSVSlangInfo()
    {
    }

    public string Filter(string text)
    {
        return app.Filter(text);
    }

    protected override void LoadLocal()
    {
        if (bLoaded == true)
        {
            return;
        }

        //Slang.csv(Local)
        TextAsset SlangList = ZpLocalResource.GetCSVTextAsset("cs_SlangList");
        RegisterData("cs_SlangList", SlangList.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
        {
            return false;
        }

        // A new filter replaces any earlier one, so a reload does not add the words twice.
        app = new ZpSlangFilter();

        // SlangList.csv(Local)
        for (int i = 1; i < Info_Row; i++)
        {
            int SlangId = int.Parse(csvParser.getTok(0));        csvParser.getTok(0);
            string Slang = csvParser.getTok(0);		 csvParser.getTok(0);

            app.AddSlang(Slang);
        }

        // Reached only when the parser was created, so LoadLocal retries after a failed parse.
        bLoaded = true;
        return true;
    }
}
