/// <summary>
/// Names of the UI canvases the panels are put on (found by GameObject.Find).
/// </summary>
public class UIController {
    public enum PanelName {
        PlayerInfoUICanvas,
    }
}
