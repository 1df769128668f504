// Stand-in for the DevExpress XtraReports.UI library (DevExpress.XtraReports.UI.GroupHeaderBand): the band printed before a group.
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public class GroupHeaderBand : Band
    {
        public GroupHeaderBand()
        {
            GroupFields = new List<GroupField>();
        }

        public List<GroupField> GroupFields { get; private set; }
        public GroupUnion GroupUnion { get; set; }
        public int Level { get; set; }
        public bool RepeatEveryPage { get; set; }
    }
}
