// Stand-in for DevExpress.Spreadsheet.DefinedNameCollection (DevExpress is not served here): the names of a worksheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    public class DefinedNameCollection : IEnumerable<DefinedName>
    {
        private readonly Worksheet mSheet;
        private readonly List<DefinedName> mNames = new List<DefinedName>();

        internal DefinedNameCollection(Worksheet sheet)
        {
            mSheet = sheet;
        }

        public int Count => mNames.Count;

        public DefinedName Add(string name, string refersTo)
        {
            if (GetDefinedName(name) != null)
            {
                throw new ArgumentException("The name '" + name + "' already exists.");
            }
            var definedName = new DefinedName(mSheet, name, refersTo);
            mNames.Add(definedName);
            return definedName;
        }

        public DefinedName GetDefinedName(string name)
        {
            return mNames.FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Remove(DefinedName name)
        {
            bool removed = mNames.Remove(name);
            if (removed)
            {
                mSheet.NotifyChanged(true);
            }
            return removed;
        }

        public void Clear()
        {
            mNames.Clear();
        }

        internal void AddCopy(DefinedName source, Worksheet target)
        {
            var copy = new DefinedName(mSheet, source.Name, source.RefersTo);
            if (!source.mIsInvalid)
            {
                copy.mTarget = target;
            }
            mNames.Add(copy);
        }

        public IEnumerator<DefinedName> GetEnumerator() => mNames.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
