/*
 * Fixed table of display-name strings exposed as a public static array. Nothing in this class
 * picks from it.
 */
using UnityEngine;

public class RankPlayerNameData
{
    /// <summary>
    /// The entries span several scripts and are not all unique, so picking by random index can give
    /// the same name twice. The array is public and mutable, so any caller can replace entries
    /// while the game runs.
    /// </summary>
    public static string[] PlayerNameArray = new string[]{
        "Bread_it_",
        "Jeroone",
        "Licheeman",
        "codewarrior0",
        "いたまえ",
        "Clutching",
        "Artemis",
        "Carolyn",
        "Jotei",
        "Saint Soldier",    
        "ちょうたつ",
        "MoMaek",
        "Jessie",
        "Misaki",
        "Yoyoki",
        "Mc_Crazy",
        "chatochaton",
        "梦の水の泡",
        "John William",
        "たつせ",
        "ごくあくひどう",
        "あくぎやくむどう",
        "Turn Hug",
        "りょうこ",
        "爱のために生きる",
        "风のように",
        "Old flame",
        "Forgotten",
        "Edinburgh",
        "Just you",
        "Obstinate",
        "りょうこ",
        "ólafur Ragnar Grímsson",
        "Ali Al-Zaqan",
        "Muhannad Assiri",
        "David oddsson",
        "Juan F. CA?AS1",
        "Pedro RUIZ1",
        "Francisco BAREA1",
        "Pablo",
        "Tores",
        "ウサギの尾",
        "Vajra",
        "sunnyfox07731",
        "mesure marquée",
        "自在如风",
        "血の祈り",
        "Rafael van der Vaart",
        "キャンディの猫",
        "なくすことのかつて"
    };
}
