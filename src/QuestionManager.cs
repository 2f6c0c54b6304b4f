/*
 * Holds the state of a question session: stage, question count and ID, timestamps, per-answer
 * counts, rewards and the number of correct answers. It only stores what callers set; nothing here
 * computes or checks the values.
 */
using System.Collections.Generic;

public class QuestionManager
{
    /// <summary>
    /// A public field that the NowTick property also reads and writes.
    /// </summary>
    public long m_NowTick;

    private long m_LastQuestionChangeTime;
    private long m_LastBackwordTime;

    private int m_QuestionStage;
    private int m_QuestionNum;

    private int m_QuestionId;

    private List<int> m_AnswerNum = new List<int>();

    private long m_GainMoney;
    private long m_GainExp;
    private long m_GainScore;

    private int m_CorrectAnswerNum;

    public long GainScore
    {
        get { return m_GainScore; }
        set { m_GainScore = value; }
    }

    public int QuestionId
    {
        get { return m_QuestionId; }
        set { m_QuestionId = value; }
    }

    public long LastBackwordTime
    {
        get { return m_LastBackwordTime; }
        set { m_LastBackwordTime = value; }
    }

    public long LastQuestionChangeTime
    {
        get { return m_LastQuestionChangeTime; }
        set { m_LastQuestionChangeTime = value; }
    }

    public long NowTick
    {
        get { return m_NowTick; }
        set { m_NowTick = value; }
    }

    /// <summary>
    /// Returns the owned list itself, so callers can change it in place; there is no setter.
    /// </summary>
    public List<int> AnswerNum
    {
        get { return m_AnswerNum; }
    }

    public void RefreshAnswerNum(List<int> AnswerNum)
    {

        // Copies element values into the owned list, so later edits to the argument don't reach
        // it. Passing AnswerNum itself leaves it empty, because Clear runs before the copy.
        m_AnswerNum.Clear();
        for (int i = 0; i < AnswerNum.Count; ++i)
        {
            m_AnswerNum.Add(AnswerNum[i]);
        }
    }

    public long GainMoney
    {
        get { return m_GainMoney; }
        set { m_GainMoney = value; }
    }
    public long GainExp
    {
        get { return m_GainExp; }
        set { m_GainExp = value; }
    }

    public int CorrectAnswerNum
    {
        get { return m_CorrectAnswerNum; }
        set { m_CorrectAnswerNum = value; }
    }
    public int QuestionStage
    {
        get { return m_QuestionStage; }
        set { m_QuestionStage = value; }
    }

    public int QuestionNum
    {
        get { return m_QuestionNum; }
        set { m_QuestionNum = value; }
    }
}
