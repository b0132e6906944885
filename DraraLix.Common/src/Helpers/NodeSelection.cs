/*
 * Provides an attached IsSelected property that XAML can set or bind on a tree node control, so
 * that a bound value selects or deselects the underlying XamDataTree node. It handles the
 * direction from bound value to tree; NodeSelectionBehavior copies tree selection back onto the
 * data items.
 */
using App.Markers;
using Infragistics.Controls.Menus;
using System;
using System.Windows;

namespace DraraLix.Common.Helpers
{
    public class NodeSelection
    {
        // Using a DependencyProperty as the backing store for IsSelected.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(NodeSelection), new PropertyMetadata(false, OnIsSelectedChanged));

        public static bool GetIsSelected(DependencyObject obj)
        {
            try
            {
                return (bool)obj.GetValue(IsSelectedProperty);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, obj);
                throw;
            }
        }

        public static void SetIsSelected(DependencyObject obj, bool value)
        {
            try
            {
                obj.SetValue(IsSelectedProperty, value);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, obj, value);
                throw;
            }
        }

        /// <summary>
        /// Only XamDataTreeNodeControl targets react. On any other object the value is stored but
        /// has no effect.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamDataTreeNodeControl nodeControl = null;
            try
            {
                nodeControl = d as XamDataTreeNodeControl;
                if (nodeControl != null)
                {
                    // Node.IsSelected is assigned only when it differs, so setting the value the
                    // tree already holds leaves the node untouched.
                    if (nodeControl.Node.IsSelected != (bool)e.NewValue)
                    {
                        nodeControl.Node.IsSelected = (bool)e.NewValue;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, d, e, nodeControl);
                throw;
            }
        }
    }
}
