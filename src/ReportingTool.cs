/*
 * Collects LevelReport entries in order; print returns true without reading them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
namespace Flytrap
{
    class ReportingTool
    {
        private List<LevelReport> GameReport = new List<LevelReport>();



        public ReportingTool()
        {
        }

        public void AddLevelReport(LevelReport newReport)
        {
            this.GameReport.Add(newReport);
        }

        public bool print()
        {
            return true;
        }
    }
}
