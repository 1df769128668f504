// Stand-in for the Spire.DataExport library (Spire.DataExport.XLS.CellCollection): the single cells of an export or sheet.
using System.Collections;

namespace Spire.DataExport.XLS
{
    public class CellCollection : CollectionBase
    {
        public Cell this[int index] { get { return (Cell)List[index]; } }

        public int Add(Cell cell)
        {
            return List.Add(cell);
        }
    }
}
