/*
 * Loads element composition rows into app as a list in file order. The list is searched by item
 * type and class, by composition type, by evolution kit parts type or by result element ID. Two of
 * the searches ask ZpGlobals.s_ScriptItemDB for a field of an item and cast it to an enum before
 * comparing. Entries are class instances, so every result hands back the stored objects, and
 * changing them changes the table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One composition rule: the material element with its type and class, how many are needed, the
/// cost and the resulting element.
/// </summary>
public class tagElementComposeinfo
{
    public int index;   //inddex번호
    public int materialElemetid;//원소재.INDEX번호
    public ELEMENTCOMPOSS_TYPE type; //1:진화킧 2:강화 조각
    public ItemClass element_class; //원소재 등급
    public int compose_min_quantity; // 조합 수량
    public int compose_price; // 조한 비용
    public bool is_open_type; //미오픈 2렙짜리 진화킷인데 렙5짜리 진화킷이 만들어 지는지 안지는지
    public int result_element_id; // 결과 element_id   
}

public class ZpCSVElementComposeInfo : ZpCSVLoadBase<List<tagElementComposeinfo>>
{
    #region PUBLIC_FUNC
    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_ElementCompose");
        RegisterData("cs_ElementCompose", csv.text);
    }


    /// <summary>
    /// Looks up the item's element type in the item table, then returns the first rule with that
    /// type and the given class, or null when none match.
    /// </summary>
    public tagElementComposeinfo GetComposeInfo(int item_Id, ItemClass item_class)
    {
        var type = (ELEMENTCOMPOSS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(item_Id, CS_ELEMENT.i_ElementType.ToString());

        foreach (var element_Compose_class in app)
            if ((type == element_Compose_class.type))
                if (item_class == element_Compose_class.element_class)
                    return element_Compose_class;

        return null;
    }

    /// <summary>
    /// Keeps the rules of the given type whose result_element_id is above 0, in file order.
    /// </summary>
    public List<tagElementComposeinfo> GetComposeInfo(ELEMENTCOMPOSS_TYPE type)
    {
        List<tagElementComposeinfo> list = new List<tagElementComposeinfo>();

        foreach (var element_Compose_class in app)
            if ((type == element_Compose_class.type) && (element_Compose_class.result_element_id > 0))
                list.Add(element_Compose_class);

        return list;
    }

    /// <summary>
    /// Considers only EVOLUTION_KITS rules and reads the parts type of each rule's material from
    /// the item table, one lookup per rule.
    /// </summary>
    public List<tagElementComposeinfo> GetEvolutionKitsList_PartsType(E_EVOLUTION_KITS_PARTS_TYPE _partsType)
    {
        List<tagElementComposeinfo> list = new List<tagElementComposeinfo>(); 
        foreach (var element_Compose_class in app)
        {
            if (element_Compose_class.type != ELEMENTCOMPOSS_TYPE.EVOLUTION_KITS)
                continue;

            var eEvolutionKitsPartsType = (E_EVOLUTION_KITS_PARTS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(element_Compose_class.materialElemetid, KEY_ITEMDB.i_PartsType.ToString());
            if (_partsType == eEvolutionKitsPartsType)
            {
                list.Add(element_Compose_class);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns all rules with result_element_id above 0; rules at 0 or below are left out here and
    /// in the type search, but not in the parts-type search.
    /// </summary>
    public List<tagElementComposeinfo> GetComposInfoList()
    {
        List<tagElementComposeinfo> list = new List<tagElementComposeinfo>();

        foreach (var element_Compose_class in app)
            if ( (element_Compose_class.result_element_id > 0) )
                list.Add(element_Compose_class);

        return list;
    }

    /// <summary>
    /// Returns the first rule that produces item_id, or null; when rules share a result, the later
    /// ones are never returned.
    /// </summary>
    public tagElementComposeinfo Get_Result_Element_DB(int item_id)
    {
        foreach (var element_Compose_class in app)
            if (item_id == element_Compose_class.result_element_id)
                return element_Compose_class;

        return null;
    }
    #endregion

    #region PRIVATE_INTERNAL_FUNC
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new List<tagElementComposeinfo>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagElementComposeinfo info = new tagElementComposeinfo();

            // Eight integer columns are read in this order; is_open_type is true only for a value
            // of exactly 1.
            info.index                  = parser.getInt();
            info.materialElemetid       = parser.getInt();                  //원소재.INDEX번호
            info.type                   = (ELEMENTCOMPOSS_TYPE)parser.getInt(); //1:진화킧 2:강화 조각
            info.element_class          = (ItemClass)parser.getInt();       //원소재 등급
            info.compose_min_quantity   = parser.getInt();                  // 조합 갯수
            info.compose_price          = parser.getInt();                  // 조한 비용
            info.is_open_type           = parser.getInt() == 1 ? true : false; //미오픈 2렙짜리 진화킷인데 렙5짜리 진화킷이 만들어 지는지 안지는지
            info.result_element_id      = parser.getInt();                  // 결과 element_id   
            // The list has no key, so repeated rows are all kept.
            app.Add(info);
        }

        isLoaded = true;
        return true;
    }
    #endregion
}
