/*
 * Reads rows straight from the skin and mission tables held by DataManager and checks their
 * fields. It also checks that an ID past a table's end, or a first argument of 2, gives null. The
 * assembly attribute below stops xUnit from running test classes in parallel, so tests that
 * relaunch the game and change shared singletons and PlayerPrefs run one after another.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTableTests
{
    [Fact]
    public void SkinAndMissionTablesLoadFromTheirXmlFiles()
    {
        SkinData skin = DataManager.m_SkinDataManager.GetData(1, 3);
        Assert.Equal(3, skin.ID);
        Assert.Equal("Role4", skin.PrefabName);
        Assert.Equal("Skin4", skin.UIPortraitName);
        Assert.Equal(2, skin.UnlockDiamondNum);
        Assert.Equal((int)UnLockType.ShareToFriendUnLock, skin.LockType);
        Assert.Equal(5, DataManager.m_SkinDataManager.m_SkinDataDic.Count);

        MissionData mission = DataManager.m_MissionDataManager.GetData(1, 0);
        Assert.Equal(new[] { 1000, 3000, 5000 }, mission.SuccessNumArray);
        Assert.Equal(new[] { 10, 20, 30 }, mission.CoinNumArray);

        Assert.Null(DataManager.m_SkinDataManager.GetData(1, 99));
        Assert.Null(DataManager.m_SkinDataManager.GetData(2, 0));
        Assert.Null(DataManager.m_MissionDataManager.GetData(1, 99));
        Assert.Null(DataManager.m_MissionDataManager.GetData(2, 0));
    }
}
