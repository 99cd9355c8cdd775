/*
 * Parses two XML text assets into a food menu list and a drink list once in Awake, and serves them
 * by index through a static instance. Each food entry carries an id, a money value and one text
 * line per child element. Each drink carries an id, a money value and its inner text. The level
 * controller uses the counts to bound the order indices it hands to customers.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class DCG_FoodDrinkController : MonoBehaviour
{

    public static DCG_FoodDrinkController controller;

    [Header("Food")]
    [SerializeField]
    private TextAsset foodXmlFile;
    private List<FoodMenu> foodMenuDatas;

    [Header("Drink")]
    [SerializeField]
    private TextAsset drinkXmlFile;
    private List<Drink> drinkDatas;

    void Awake()
    {
        controller = this;
        // Parsing in Awake makes the counts ready for other objects' Start, where the level
        // controller computes its first level.
        foodMenuDatas = foodLoadXml();
        drinkDatas = drinkLoadXml();
    }

    public Drink GetDrinkData(int index)
    {
        // There is no bounds check, so an index at or past GetDrinkCount throws.
        return drinkDatas[index];
    }

    public int GetDrinkCount()
    {
        return drinkDatas.Count;
    }

    private List<Drink> drinkLoadXml()
    {
        List<Drink> drinkDatas = new List<Drink>();
        XmlDocument menuXmlDoc = new XmlDocument();
        // With the resolver cleared, the parser does not fetch external resources named in the
        // document.
        menuXmlDoc.XmlResolver = null;
        menuXmlDoc.LoadXml(drinkXmlFile.text);
        //根节点
        XmlNodeList drinkrootXmlNode = menuXmlDoc.SelectSingleNode("drinks").ChildNodes;

        // The foreach casts every child to XmlElement, so a comment under the root throws; id and
        // money must parse as integers.
        foreach (XmlElement childNode in drinkrootXmlNode)
        {
            Drink drinkData = new Drink();
            drinkData.drinkId = int.Parse(childNode.GetAttribute("id"));
            drinkData.drinkMoney = int.Parse(childNode.GetAttribute("money"));
            drinkData.drink = childNode.InnerText;

            drinkDatas.Add(drinkData);
        }

        return drinkDatas;
    }

    public FoodMenu GetFoodMenuData(int index)
    {
        return foodMenuDatas[index];
    }

    public int GetFoodMenuCount()
    {
        return foodMenuDatas.Count;
    }

    private List<FoodMenu> foodLoadXml()
    {
        List<FoodMenu> menuDatas = new List<FoodMenu>();
        XmlDocument menuXmlDoc = new XmlDocument();
        menuXmlDoc.XmlResolver = null;
        menuXmlDoc.LoadXml(foodXmlFile.text);
        //根节点
        XmlNodeList foodrootXmlNode = menuXmlDoc.SelectSingleNode("foods").ChildNodes;

        foreach (XmlElement childNode in foodrootXmlNode)
        {
            FoodMenu foodMenuData = new FoodMenu();
            foodMenuData.foodMenuId = int.Parse(childNode.GetAttribute("id"));
            foodMenuData.foodMoney = int.Parse(childNode.GetAttribute("money"));
            foodMenuData.foods = new List<string>();
            // Each child element of a food entry adds one line to foods, in document order.
            foreach (XmlElement foodChildNode in childNode.ChildNodes)
            {
                foodMenuData.foods.Add(foodChildNode.InnerText);
            }

            menuDatas.Add(foodMenuData);
        }

        return menuDatas;
    }

    [System.Serializable]
    public class FoodMenu
    {
        public int foodMenuId;//菜单编号
        public int foodMoney;//加钱基数
        public List<string> foods;//顾客显示文字
    }

    [System.Serializable]
    public class Drink
    {
        public int drinkId;//菜单编号
        public int drinkMoney;//加钱基数
        public string drink;//顾客显示文字
    }
}
