/*
 * Shows a floating "+N" icon on the level canvas for a gained good, unless ControllerRent reports
 * the level finished. Add instantiates the prefab held by ControllerGamePref and calls Set. Set
 * picks the icon, parents the object to the CanvasLevel object and places it 50 pixels above the
 * screen point of pos, with its target 50 pixels higher. Update eases it toward that target, and
 * Start destroys it after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FXGoodsAdd : MonoBehaviour {

    public Goods[] goodsMeshIco;
    public Sprite[] spriteIco;
    public Image ico;
    public Text number;

    private Vector3 moveToV3;

    void Start()
    {
        Destroy(gameObject, 1.5f);
    }

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, moveToV3, 3.0f * Time.deltaTime);
    }

    void Set(Goods g, int num, Vector3 pos)
    {
        for (int i = 0; i < goodsMeshIco.Length; i++)
        {
            if (goodsMeshIco[i] == g) ico.sprite = spriteIco[i];
        }

        number.text = "+" + num.ToString();
        GameObject go = GameObject.FindGameObjectWithTag("CanvasLevel");
        transform.SetParent(go.transform, false);
        transform.position = Camera.main.WorldToScreenPoint(pos) + new Vector3(0.0f, 50.0f, 0.0f);
        moveToV3 = transform.position + new Vector3(0.0f, 50.0f, 0.0f);
    }

    public static void Add(Goods goods, int i, Vector3 pos)
    {
        if (!ControllerRent._this.IsFinishedLevel())
        {
            GameObject go = Instantiate(ControllerGamePref._this.prefFXGoodsAdd);
            FXGoodsAdd fX = go.GetComponent<FXGoodsAdd>();
            fX.Set(goods, i, pos);
        }
    }
}
