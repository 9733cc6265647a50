/*
 * A requirement that caps the number of code lines in the solution, with the cap kept between 0
 * and 50. The cap is validated on construction and on every change, and each change raises
 * onChanged. The solution's line count can only be read after Process.
 */
using System;

namespace QuestModel
{

    public class QuestRequirementSolutionLength : QuestRequirement
    {

        public const int MaxNumberOfCodeLines = 50;

        protected int maxNumberOfCodeLines;

        public QuestRequirementSolutionLength(Quest quest, int maxNumberOfCodeLines) : base()
        {
            // An out-of-range cap throws before any field is assigned.
            if (!CanSetMaxNumberOfCodeLines(maxNumberOfCodeLines))
            { throw (new Exception("Invalid number of max number of code lines")); }

            this.quest = quest;
            this.maxNumberOfCodeLines = maxNumberOfCodeLines;
        }

        public override bool IsPassed()
        {
            return GetSolutionNumberOfCodeLines() <= GetMaxNumberOfCodeLines();
        }

        public override bool IsEmpty()
        {
            // A cap of 0 marks the requirement as empty, even though IsPassed would then demand a
            // solution with zero lines.
            return GetMaxNumberOfCodeLines() == 0;
        }

        public int GetMaxNumberOfCodeLines()
        {
            return maxNumberOfCodeLines;
        }

        public bool CanSetMaxNumberOfCodeLines(int maxNumberOfCodeLines)
        {
            if (maxNumberOfCodeLines < 0)
            { return false; }

            if (maxNumberOfCodeLines > MaxNumberOfCodeLines)
            { return false; }

            return true;
        }

        public void SetMaxNumberOfCodeLines(int maxNumberOfCodeLines)
        {
            if (!CanSetMaxNumberOfCodeLines(maxNumberOfCodeLines))
            { throw (new Exception("Invalid number of max number of code lines")); }

            this.maxNumberOfCodeLines = maxNumberOfCodeLines;

            onChanged.Invoke();
        }

        public int GetSolutionNumberOfCodeLines()
        {
            // isProcessed is set by Process in the base class; until then questSolution is unset.
            if (!isProcessed)
            { throw (new Exception("Object has to be processed prior to check if passed")); }

            return questSolution.GetNumberOfCodeLines();
        }

    }

}
