/*
 * Draws a building in stages. Stage 0 hides its renderer, and stage 1 shows it and registers a
 * point at its position with BonusPioplesController. Each later stage swaps in the next mesh from
 * updates. Awake applies the current stage, and StadiaUp moves forward one stage. IsComlite turns
 * true once every mesh has been used.
 */
using UnityEngine;

public class BonusBuild : MonoBehaviour
{
    public Mesh[] updates;
    protected int ticState;
    private MeshFilter mf;
    private MeshRenderer mr;

    protected virtual void Awake ()
    {
        mf = GetComponent<MeshFilter>();
        mr = GetComponent<MeshRenderer>();
        SetState(ticState);
	}
    private void Show(bool flag)
    {
        mr.enabled = flag;
    }
    public virtual void SetState(int state)
    {
        ticState = state;
        if (state == 0)
        {
            Show(false);
            return;
        }
        if (state == 1)
        {
            Show(true);
            BonusPioplesController.AddPoint(transform.position);
            return;
        }
        // Past the last mesh, the counter is stepped back so the stage never goes beyond
        // updates.Length + 1. With 3 meshes, state 5 gives index 3, which is out of range, so
        // ticState stays at 4.
        if (state - 2 > updates.Length - 1)
        {
            ticState--;
            return;
        }
        mf.mesh = updates[state - 2];
    }
    public void StadiaUp()
    {
        SetState(ticState + 1);
    }
    public int GetStadia
    {
        get { return ticState; }
    }
    public virtual bool IsComlite
    {
        get
        {
            // This is true when ticState > updates.Length, which means it has reached the top
            // stage. With 3 meshes that is stage 4, which is also what CountStadias reports.
            if ((ticState - 1 > updates.Length - 1)) return true;
            return false;
        }
    }
    public virtual int CountStadias
    {
        get { return updates.Length + 1; }
    }
}
