// PanelManager.Load depths.
public enum UIDepth
{
    DEPTH_PANEL = 1,
    DEPTH_DIALOG = 20,
}
