// Stand-in for the application's CTG_Layout module (the layout of the plot windows), which is not part of this library.
using System;

namespace CTG_Layout
{
    /// <summary>
    /// How the plot windows are laid out.
    /// </summary>
    [Serializable]
    public class LayoutManagerInfo
    {
        /// <summary>
        /// Gets and sets the count of plot window columns.
        /// </summary>
        public int ColumnCount { get; set; }
    }
}
