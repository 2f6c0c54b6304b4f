/*
 * Reads a row holding an integer list followed by one integer; the list must be read first,
 * because the reads advance through the line in order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ActivityQuestionBase : TableRow<Tab_ActivityQuestionBase>
    {
        public List<int> AnswerList { get; private set; }
        public int QuestionDic { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnswerList = line.ReadList(line.ReadInt);
            QuestionDic = line.ReadInt();
        }
    }
}
