/*
 * A TreeView that also carries a GridViewColumnCollection and a column-reorder flag, with its own
 * default style key, so its look comes from a style keyed on this type rather than on TreeView.
 */
using System.Windows;
using System.Windows.Controls;
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Reports
{
    public class TreeListView : TreeView
    {
        public static readonly DependencyProperty AllowsColumnReorderProperty = DependencyProperty.Register("AllowsColumnReorder", typeof(bool), typeof(TreeListView), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
        "Columns", typeof(GridViewColumnCollection), typeof(TreeListView), new UIPropertyMetadata(null));

        static TreeListView()
        {
            // Without this override, the control would keep using TreeView's default style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
        }

        public TreeListView()
        {
            // Each instance gets its own collection here, because the registered default for
            // Columns is null.
            this.Columns = new GridViewColumnCollection();
        }
        public GridViewColumnCollection Columns
        {
            get { return (GridViewColumnCollection)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public bool AllowsColumnReorder
        {
            get { return (bool)GetValue(AllowsColumnReorderProperty); }
            set { SetValue(AllowsColumnReorderProperty, value); }
        }
    }
}
