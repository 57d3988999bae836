/*
 * Looks up the cool-summer panel's buttons, new-user group and labels by child path when the
 * object wakes. The second participate button sits under newUser, so it shows and hides with that
 * group. LbParCon is the text inside the main participate button.
 */
using UnityEngine;

public class UICoolSummerInfo : UIBase
{
    private Transform _transform;
    
    public GameObject m_btnParticipateB;
    public GameObject m_btnNewParticipateB;

    public GameObject m_btnRuleB;
    public GameObject m_newUser;

    public UILabel m_lblPromptT;
    public UILabel m_lblTimeT;
    public UILabel m_lbParConT;

    public void Awake()
    {
        base.Awake();
        _transform = transform;

        m_btnParticipateB = _transform.Find("BtnParticipate").gameObject;
        m_btnNewParticipateB = _transform.Find("newUser/BtnParticipate").gameObject;
        m_btnRuleB = _transform.Find("BtnRule").gameObject;
        m_newUser = _transform.Find("newUser").gameObject;

        m_lblPromptT = _transform.Find("LblPrompt").GetComponent<UILabel>();
        m_lblTimeT = _transform.Find("LblTime").GetComponent<UILabel>();
        m_lbParConT = _transform.Find("BtnParticipate/LbParCon").GetComponent<UILabel>();
    }
}
