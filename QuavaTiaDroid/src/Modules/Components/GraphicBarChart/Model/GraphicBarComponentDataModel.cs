using System;

namespace QuavaTia.Droid.Modules.Components.GraphicBarChart.Model
{
    /// <summary>
    /// One bar of the bar chart: its value, the unit or caption (text2), an optional secondary
    /// caption (text3), the label under the bar (text4) and what a tap on the bar does.
    /// </summary>
    public class GraphicBarComponentDataModel
    {
        public int value { get; set; }
        public string text2 { get; set; }
        public string text3 { get; set; }
        public string text4 { get; set; }
        public Action actionOnClick { get; set; }
    }
}
