/*
 * Sets the materials of two renderers from the total number of bonus stages completed. This
 * happens only once, on the first frame.
 */
using UnityEngine;

public class BonusBuildMap : MonoBehaviour
{
    public Material[] updates1;
    public Material[] updates2;
    public MeshRenderer r1;
    public MeshRenderer r2;

    private bool updated;

    void Start ()
    {
	
	}
	
	void Update ()
    {
	    // This runs in the first Update rather than in Start, so every Start in the scene,
	    // including the one in BonusPanels that sums the count, has already run.
	    if(!updated)
        {
            UpdateState();
            updated = true;
        }
	}

    private void UpdateState()
    {
        // The checks go highest first. 80 or more uses index 3, 60–79 index 2, 40–59 index 1 and
        // 20–39 index 0. Below 20 the default materials stay. For example, 45 uses index 1.
        if (BonusPanels.GetCoutComplitet() >= 80) { r1.material = updates1[3]; r2.material = updates2[3]; return; }
        if (BonusPanels.GetCoutComplitet() >= 60) { r1.material = updates1[2]; r2.material = updates2[2]; return; }
        if (BonusPanels.GetCoutComplitet() >= 40) { r1.material = updates1[1]; r2.material = updates2[1]; return; }
        if (BonusPanels.GetCoutComplitet() >= 20) { r1.material = updates1[0]; r2.material = updates2[0]; return; }
    }
}
