//一条任务的内容: 描述, 目标数(等级), 奖励, 完成度
public class AQuestType
{
    /// <summary>
    /// The count the quest asks for; setValue divides by it.
    /// </summary>
    private int goal;
    private string sentence;
    private double percentage;
    public int RewardType;
    public int RewardNum;

    public AQuestType(int goal, string sentence, int rewardType, int rewardNum)
    {
        this.goal = goal;
        this.sentence = sentence;
        RewardType = rewardType;
        RewardNum = rewardNum;
    }

    public int getGoal() { return goal; }
    public string getSentence() { return sentence; }
    public double percentageComplished() { return percentage; }
    public void setPercentageComplished(double value) { percentage = value; }
    public bool isQuestDone() { return percentage >= 1; }
    /// <summary>
    /// Turns a raw count into a fraction of the goal. Goal 4 with value 3 gives 0.75; value 5 gives
    /// 1.25, which isQuestDone still counts as done.
    /// </summary>
    public void setValue(int value) { percentage = (double)value / goal; }
}
