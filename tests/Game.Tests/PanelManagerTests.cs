using UnityEngine;
using Xunit;

public class PanelManagerTests
{
    [Fact]
    public void LoadReuseRemoveFrontAndUnload()
    {
        PanelManager pm = TestEnv.StartPanels();
        GameObject entrance = pm.Load(PanelID.POPUP_STORE_ENTRANCE, 2);
        GameObject store = pm.Load(PanelID.POPUP_STORE_POWER, 20);
        Assert.Equal(-200f, store.transform.localPosition.z);
        Assert.Same(pm.transform, store.transform.parent);
        Assert.Equal(PanelID.POPUP_STORE_POWER, (string)pm.GetFrontID());

        Assert.True(pm.Remove(PanelID.POPUP_STORE_POWER));
        Assert.False(store.activeSelf);
        Assert.Equal(PanelID.POPUP_STORE_ENTRANCE, (string)pm.currLevel);
        Assert.False(pm.Remove(PanelID.PANEL_SETTING));

        Assert.Same(store, pm.Load(PanelID.POPUP_STORE_POWER, 5));
        Assert.True(store.activeSelf);
        Assert.Equal(-50f, store.transform.localPosition.z);
        Assert.True(pm.IsOpenPanel(PanelID.POPUP_STORE_POWER));

        pm.UnLoadAll();
        Engine.Step(TestEnv.Frame);
        Assert.True(entrance == null);
        Assert.False(pm.Contain(PanelID.POPUP_STORE_ENTRANCE));
    }
}
