/*
 * Builds panels on demand through static methods that all go through the single registered
 * instance. LoadPanel finds the prefab for a UIPanels value, instantiates it under this object,
 * hands openOldPanel and paramID to its UIPanel and calls Show. It also remembers the type loaded
 * before the current one so OpenOldPanel can load it again.
 */
using UnityEngine;

public class UIPanelLoader : MonoBehaviour
{
    public UIPanels[] panelsTip;
    public GameObject[] panels;

    private static UIPanelLoader _this;

    private UIPanels oldPanel;
    /// <summary>
    /// Holds the type loaded most recently; each load first moves it into oldPanel.
    /// </summary>
    private UIPanels ticPanel;

    void Awake()
    {
        useGUILayout = false;
        _this = this;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        _this = null;
    }

    static public GameObject LoadPanel(UIPanels panel)
    {
        return LoadPanel(panel, false);
    }

    static public GameObject LoadPanel(UIPanels panel, bool openOldPanel)
    {
        return LoadPanel(panel, openOldPanel, 0);
    }

    static public GameObject LoadPanel(UIPanels panel, bool openOldPanel, int id)
    {
        _this.oldPanel = _this.ticPanel;
        GameObject pan = _this.panels[GetIDPaneel(panel)];
        GameObject go = Instantiate(pan);
        go.transform.SetParent(_this.transform, false);

        UIPanel p = go.GetComponent<UIPanel>();

        if (p != null)
        {
            p.openOldPanel = openOldPanel;
            p.paramID = id;
            p.Show();
        }

        _this.ticPanel = panel;
        return go;
    }

    /// <summary>
    /// Searches panelsTip in order. A type that is not listed falls back to index 0, so the first
    /// prefab loads instead.
    /// </summary>
    static private int GetIDPaneel(UIPanels p)
    {
        for (int i = 0; i < _this.panelsTip.Length; i++)
        {
            if (p == _this.panelsTip[i])
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Uses the default arguments, so openOldPanel is false and paramID is 0.
    /// </summary>
    static public void OpenOldPanel()
    {
        LoadPanel(_this.oldPanel);
    }
}
