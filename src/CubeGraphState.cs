using System;
using GARRETRA.OCT.UI.Shared;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// Provides serializable encapsulation of cube graph state
    /// </summary>
    [Serializable]
    public class CubeGraphState
    {
        /// <summary>
        /// Type of graph to generate
        /// </summary>
        public CubeGraphType GraphType;
        /// <summary>
        /// Method of row grouping
        /// </summary>
        public CubeGraphGroupType Grouping;
        /// <summary>
        /// Group placement with respect to graph type
        /// </summary>
        public GroupPlacementType GroupPlacement;
        /// <summary>
        /// max Width of graph image to generate
        /// </summary>
        public int Width;
        /// <summary>
        /// max Height of graph image to generate
        /// </summary>
        public int Height;

        /// <summary>
        /// Name of style for graphs
        /// </summary>
        public string Style;

        /// <summary>
        /// Constructor
        /// </summary>
        public CubeGraphState()
        {
        }

        /// <summary>
        /// Initialize settings from AnalyzerOptions
        /// </summary>
        /// <param name="opts">Analyzer options</param>
        public void Initialize(AnalyzerOptions opts)
        {
            // Copies every graph setting from the options; nothing is validated here, so width and
            // height keep whatever the options hold.
            GraphType      = opts.GraphType;
            Grouping       = opts.GraphGrouping;
            GroupPlacement = opts.GroupPlacement;
            Width          = opts.GraphWidth;
            Height         = opts.GraphHeight;
            Style          = opts.GraphStyle;
        }
    }
}
