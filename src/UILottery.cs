/*
 * View for a silver and a gold draw, whose buttons and price labels Awake finds by child path
 * under "silver" and "gold".
 */
using UnityEngine;

public class UILottery : UIBase
{
    public GameObject btnDrawSilver;
    public GameObject btnDrawGold;
    private Transform cacheTr;
    
    //instance 刷新使用
    public UILabel lblSilver;
    public UILabel lblGold;

    private void Awake()
    {
        base.Awake();
        cacheTr = transform;
        btnDrawSilver = cacheTr.Find("silver/btnDrawSilver").gameObject;
        btnDrawGold = cacheTr.Find("gold/btnDrawGold").gameObject;


        lblSilver = cacheTr.Find("silver/price/Label").GetComponent<UILabel>();
        lblGold = cacheTr.Find("gold/price/Label").GetComponent<UILabel>();
    }


}
