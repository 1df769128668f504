// Stand-in for a hidden-string accessor of App.Resources (the hidden-name spelling of its text accessor): each member returns a stable token made from its own name; nothing is decoded.
namespace App.Resources
{
    public static partial class dje_q3G66E73Z6V5T4LMBQX34J4QL8NEB6UNGGHUPEBR2DCA7ZDMFFMUQ_ejd
    {
        // The key file AboutDialog reads its product data from.
        public static string dje_qWQ97W0OBUGC0XWJFB4BBYFZ50K5COJVO72X719ZAA3A0Z22LEWA_ejd()
        {
            return "Sdje_qWQ97W0OBUGC0XWJFB4BBYFZ50K5COJVO72X719ZAA3A0Z22LEWA_ejd";
        }
    }
}
