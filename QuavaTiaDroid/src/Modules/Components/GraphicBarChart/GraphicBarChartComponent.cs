using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.Components.GraphicBarChart
{
    /// <summary>
    /// Bar chart used in layouts by its full name. SetDataList gives the bars; Show draws the last
    /// ones, each with its value above, a bar whose height is relative to the highest value, and
    /// its label below. A tap on a bar runs its action.
    /// </summary>
    public class GraphicBarChartComponent : LinearLayout
    {
        private const int MAX_BAR_HEIGHT = 120;

        private List<GraphicBarComponentDataModel> dataList = new List<GraphicBarComponentDataModel>();

        public GraphicBarChartComponent(Context context) : base(context)
        {
        }

        public GraphicBarChartComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetDataList(List<GraphicBarComponentDataModel> list)
        {
            dataList = list ?? new List<GraphicBarComponentDataModel>();
        }

        /// <summary>
        /// Draws at most maxItems bars, the most recent ones (the end of the list).
        /// </summary>
        public void Show(int maxItems)
        {
            RemoveAllViews();
            var items = dataList.Skip(Math.Max(0, dataList.Count - maxItems)).ToList();
            int maxValue = items.Count > 0 ? Math.Max(1, items.Max(x => x.value)) : 1;

            foreach (var item in items)
            {
                View barItem = LayoutInflater.From(Context).Inflate(Resource.Layout.graphic_bar_item_layout, this, false);
                barItem.FindViewById<TextView>(Resource.Id.graphicBarValueTextView).Text = NumberUtils.DottedFormat(item.value);
                barItem.FindViewById<TextView>(Resource.Id.graphicBarLabelTextView).Text = item.text4;

                View bar = barItem.FindViewById<View>(Resource.Id.graphicBarView);
                var layoutParams = bar.LayoutParameters;
                layoutParams.Height = MAX_BAR_HEIGHT * item.value / maxValue;
                bar.LayoutParameters = layoutParams;

                if (item.actionOnClick != null)
                {
                    var action = item.actionOnClick;
                    barItem.Click += (sender, e) => action();
                }
                AddView(barItem);
            }
        }
    }
}
