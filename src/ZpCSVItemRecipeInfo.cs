/*
 * Loads crafting recipes from the cs_MakeParts CSV into a dictionary keyed by recipe item ID. Each
 * row carries display data, the result item, a price and up to four ingredient ID and count pairs.
 * The lookup methods read that dictionary, so LoadLocal or RegisterData has to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One recipe row. IngredientID_n pairs with IngredientCount_n by suffix, and Price is built from
/// the row's price type and amount columns.
/// </summary>
public class tagRecipeItemInfo
{
    public int RecipeItemID;
    public string Name;
    public string Icon;
    public int ItemClass;
    public int SellType;
    public int ResultItemID;
    public ZpPrice Price;

    public int IngredientID_1;
    public int IngredientID_2;
    public int IngredientID_3;
    public int IngredientID_4;

    public int IngredientCount_1;
    public int IngredientCount_2;
    public int IngredientCount_3;
    public int IngredientCount_4;
}

public class ZpCSVItemRecipeInfo : ZpCSVLoadBase<Dictionary<int, tagRecipeItemInfo>>
{
    public ZpCSVItemRecipeInfo() { }

    public tagRecipeItemInfo GetRecipeInfoForRecipeID(int recipeID)
    {
        tagRecipeItemInfo recipeItemInfo = new tagRecipeItemInfo();

        // On a miss, TryGetValue overwrites this instance with null. After logging the error, the
        // method therefore returns null rather than an empty record.
        if (false == this.app.TryGetValue(recipeID, out recipeItemInfo))
        {
            Debug.LogError("Table Not Found This RecipeID : " + recipeID);
        }
        
        return recipeItemInfo;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so changes made by callers alter the loaded
    /// table.
    /// </summary>
    public Dictionary<int, tagRecipeItemInfo> GetData()
    {
        return this.app;
    }

    public bool IsRecipeItemIDIncludeTable(int recipeID)
    {
        // Lets callers test a recipe ID before calling GetRecipeInfoForRecipeID, which logs an
        // error on a miss.
        if(app.ContainsKey(recipeID))
        {
            return true;
        }

        return false;
    }

    protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
        if (isLoad == true)
            return;

        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_MakeParts");

        RegisterData("cs_MakeParts", asset.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if (csvParserLocal == null)
        {
            return false;
        }

        app = new Dictionary<int, tagRecipeItemInfo>();

        // Reads Info_Row − 1 records. Kept values sit in odd columns, and every even column is
        // read and dropped so the parser stays aligned with the 32-column layout. A non-numeric
        // value in a parsed column makes int.Parse throw and ends the load before isLoad is set.
        for (int i = 1; i < Info_Row; ++i)
        {
            tagRecipeItemInfo info = new tagRecipeItemInfo();

            info.RecipeItemID = int.Parse(csvParserLocal.getTok(0));                          // column 1
            csvParserLocal.getTok(0);                                                                   // column 2
            info.Name = csvParserLocal.getTok(0);                                             // column 3
            csvParserLocal.getTok(0);                                                                   // column 4
            info.Icon = csvParserLocal.getTok(0);                                             // column 5
            csvParserLocal.getTok(0);                                                                   // column 6

            info.ItemClass = int.Parse(csvParserLocal.getTok(0));                             // column 7
            csvParserLocal.getTok(0);                                                                   // column 8
            info.SellType = int.Parse(csvParserLocal.getTok(0));                              // column 9
            csvParserLocal.getTok(0);                                                                   // column 10
            info.ResultItemID = int.Parse(csvParserLocal.getTok(0));                          // column 11
            csvParserLocal.getTok(0);                                                                   // column 12
            // Type and amount go into locals first because ZpPrice is built from both. Any integer
            // passes the cast to KMGoodsType.
            int priceType = int.Parse(csvParserLocal.getTok(0));              // column 13
            csvParserLocal.getTok(0);                                                                   // column 14
            int price = int.Parse(csvParserLocal.getTok(0));                    // column 15

            info.Price = new ZpPrice((KMGoodsType)priceType, price);
            csvParserLocal.getTok(0);                                                                   // column 16

            info.IngredientID_1 = int.Parse(csvParserLocal.getTok(0));                        // column 17
            csvParserLocal.getTok(0);                                                                   // column 18
            info.IngredientCount_1 = int.Parse(csvParserLocal.getTok(0));                     // column 19
            csvParserLocal.getTok(0);                                                                   // column 20
            info.IngredientID_2 = int.Parse(csvParserLocal.getTok(0));                        // column 21
            csvParserLocal.getTok(0);                                                                   // column 22
            info.IngredientCount_2 = int.Parse(csvParserLocal.getTok(0));                     // column 23
            csvParserLocal.getTok(0);                                                                   // column 24
            info.IngredientID_3 = int.Parse(csvParserLocal.getTok(0));                        // column 25
            csvParserLocal.getTok(0);                                                                   // column 26
            info.IngredientCount_3 = int.Parse(csvParserLocal.getTok(0));                     // column 27
            csvParserLocal.getTok(0);                                                                   // column 28
            info.IngredientID_4 = int.Parse(csvParserLocal.getTok(0));                        // column 29
            csvParserLocal.getTok(0);                                                                   // column 30
            info.IngredientCount_4 = int.Parse(csvParserLocal.getTok(0));                     // column 31
            csvParserLocal.getTok(0);                                                                   // column 32

            // A repeated recipe ID makes Add throw.
            app.Add(info.RecipeItemID, info);
        }

        // If any row throws, isLoad stays false, so the guard in LoadLocal does not block a later
        // load.
        isLoad = true;

        return true;
    }
}
