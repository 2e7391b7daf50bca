/*
 * Builds a dictionary of menu book settings keyed by book number from the JSON resource
 * JSONs/menu_setting, read once by the constructor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Model
{
    public class MenuSetting
    {
        public Dictionary<int, MenuBookSetting> menuBookSettingDictionary = new Dictionary<int, MenuBookSetting>();

        public MenuSetting()
        {
            LoadMenuSetting();
        }

        private void LoadMenuSetting()
        {
            TextAsset textAsset = Resources.Load("JSONs/menu_setting") as TextAsset;

            IDictionary jsonData = Json.Deserialize(textAsset.text) as IDictionary;

            // The JSON must hold a book_list array of objects, each with a number and a position
            // object holding x and y.
            IList bookList = jsonData["book_list"] as IList;
            foreach (IDictionary bookData in bookList)
            {
                IDictionary positionData = bookData["position"] as IDictionary;
                // Each value is formatted to a string before parsing because the deserializer
                // returns numbers as boxed long or double. A duplicate book number makes Add
                // throw.
                menuBookSettingDictionary.Add(int.Parse(string.Format("{0}", bookData["number"])), new MenuBookSetting(
                                                                    int.Parse(string.Format("{0}", bookData["number"])),
                                                                    new Vector2(
                                                                        float.Parse(string.Format("{0}", positionData["x"])),
                                                                        float.Parse(string.Format("{0}", positionData["y"])))));
            }
        }
    }
}
