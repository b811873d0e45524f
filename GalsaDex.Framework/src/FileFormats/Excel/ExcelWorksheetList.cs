/*
 * Holds an ordered list of ExcelWorksheet objects in an ArrayList and exposes add, remove, clear,
 * count, enumeration and indexed access over it. Add and the indexer setter only accept
 * ExcelWorksheet, so the cast in the getter holds.
 */
using System.Collections;

namespace GalsaDex.Framework.FileFormats.Excel
{
    public class ExcelWorksheetList {
        private ArrayList _list = new ArrayList();
        
        public ExcelWorksheetList()
        {

        }

        public void Add(ExcelWorksheet worksheet) {
            _list.Add(worksheet);
        }

        public void Remove(ExcelWorksheet worksheet) {
            // ArrayList.Remove drops only the first matching entry and does nothing if the
            // worksheet is absent.
            _list.Remove(worksheet);
        }

        public void Clear() {
            _list.Clear();
        }

        public int Count {
            get { return _list.Count; }
        }

        public IEnumerator GetEnumerator() {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Enumerates count worksheets starting at index; ArrayList throws if that range runs past
        /// the end.
        /// </summary>
        public IEnumerator GetEnumerator(int index, int count) {
            return _list.GetEnumerator(index, count);
        }

        public ExcelWorksheet this[int index] {
            get { return (ExcelWorksheet)_list[index]; }
            set {_list[index] = value;}
        }
    }
}
