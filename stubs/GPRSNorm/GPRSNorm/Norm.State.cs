// Stand-in for the GPRSNorm library (GPRSNorm.Norm.State): the result of checking an archive; callers take 0 as success.
namespace GPRSNorm
{
    public partial class Norm
    {
        public enum State
        {
            Vyhovuje = 0,
            Nevyhovuje,
            ChybaSouboru,
        }
    }
}
