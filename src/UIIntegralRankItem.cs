/*
 * Fills one leaderboard row with rank, name and score, both for scroll-view entries and for the
 * player's own row. Places 1 to 3 get their own text colour and an icon in place of a number;
 * every other rank is white.
 */
using UnityEngine;
using tf;

public class UIIntegralRankItem : LoopBaseItem
{
    private Transform _transform;

    public UISprite m_sprRankI;
    public UILabel m_lblRankT;
    public UILabel m_lblScoreT;
    public UILabel m_lblNameT;

    /// <summary>
    /// Text colours for places one to three; every other rank uses white.
    /// </summary>
    Color32 clrFirst = new Color32(255, 222, 0, 255);
    Color32 clrSecond = new Color32(107, 168, 255, 255);
    Color32 clrThird = new Color32(243, 111, 0, 255);

    protected override void OnAwake()
    {
        base.OnAwake();

        _transform = this.transform;
        m_sprRankI = _transform.Find("SprRank").GetComponent<UISprite>();
        m_lblRankT = _transform.Find("LblRank").GetComponent<UILabel>();
        m_lblScoreT = _transform.Find("LblScore").GetComponent<UILabel>();
        m_lblNameT = _transform.Find("LblName").GetComponent<UILabel>();
    }

    public override void UpdateData(object updateData)
    {
        // Scroll-view entries are expected to be RankInfo; the score is turned into text.
        RankInfo info = updateData as RankInfo;

        UpdateItem(info.rank, info.name, info.score.ToString());
    }

    public void UpdateItem(int rank, string name, string score)
    {
        switch (rank)
        {
            case 1:
                SetColor(clrFirst);
                break;
            case 2:
                SetColor(clrSecond);
                break;
            case 3:
                SetColor(clrThird);
                break;
            default:
                SetColor(Color.white);
                break;
        }

        // E.g. rank 2 sets sprite icon_2 with empty rank text; rank 15 clears the sprite and shows
        // 15; rank 0 clears the sprite and shows 无排名.
        m_sprRankI.spriteName = (rank <= 3 && rank > 0) ? "icon_" + rank.ToString() : string.Empty;
        if (rank == 0)
        {
            m_lblRankT.text = "无排名";
        }
        else
        {
            m_lblRankT.text = (rank <= 3 && rank > 0) ? string.Empty : rank.ToString();
        }
        
        m_lblNameT.text = name;
        m_lblScoreT.text = score;
    }

    public void SetColor(Color32 clr)
    {
        // The name, score and rank labels all take the same colour.
        m_lblNameT.color = clr;
        m_lblScoreT.color = clr;
        m_lblRankT.color = clr;
    }


}
