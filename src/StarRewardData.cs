/// <summary>
/// Per-stage record of stars, claimed rewards, remaining elite attempts and hard marks.
/// </summary>
public class StarRewardData
{
    public int star_num;
    public bool[] reward_got_arr;
    public int elite_challenge_num;
    public bool[] hard_mark_arr;
}
