/*
 * Turns data strings into integer lists.
 */
using System.Collections.Generic;

public static class UnityHelper
{
    //解析以'/'分隔的数字列表
    public static List<int> MakeList(string listStr)
    {
        List<int> tempList = new List<int>();

        // Empty input gives an empty list. A null string fails this check and throws at Split.
        if (listStr == string.Empty)
        {
            return tempList;
        }

        string[] numStrArray = listStr.Split('/');
        for (int i = 0; i < numStrArray.Length; i++)
        {
            // "3/5/8" gives [3, 5, 8]. An empty piece, as in "1//2" or a trailing '/', makes
            // int.Parse throw.
            tempList.Add(int.Parse(numStrArray[i]));
        }
        return tempList;
    }
}
