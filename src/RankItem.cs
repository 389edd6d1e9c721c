/*
 * One leaderboard row. Init writes the rank, name and score into the labels, and
 * ChangeFirstThreeItem restyles the row with a different background sprite and black text.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{
    public UILabel rankLb;
    public UILabel nameLb;
    public UILabel scoreLb;
    public UISprite rankBgSp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int num, string name, int score)
    {
        // Concatenating with string.Empty turns the values into text, and a null name becomes an
        // empty label.
        rankLb.text = string.Empty + num;
        nameLb.text = string.Empty + name;
        scoreLb.text = string.Empty + score;
    }

    public void ChangeFirstThreeItem()
    {
        rankBgSp.spriteName = "k_qiansan";
        rankLb.color = Color.black;
        nameLb.color = Color.black;
        scoreLb.color = Color.black;
    }
}
