/*
 * Centres an element horizontally over another element named by the attached PlacementTarget
 * property. Setting the property only subscribes the element's Loaded event. On each load, after a
 * brief asynchronous pause, the handler makes sure the element has a TranslateTransform it can
 * change. It then shifts that transform by the gap between the element's top-centre point and the
 * target's horizontal centre.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace PrintSet6.UI.Behavior
{
    public static class ToolTipBehavior
    {
        /// <summary>
        /// Nothing moves when this value is set; the shift is computed later, when the element
        /// raises Loaded.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
             DependencyProperty.RegisterAttached("PlacementTarget",
             typeof(FrameworkElement),
             typeof(ToolTipBehavior),
                       new PropertyMetadata(null)
                        {
                            PropertyChangedCallback = new PropertyChangedCallback(OnPlacementTargetChanged)
                        });

        /// <summary>
        /// Gets the placement target.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public static FrameworkElement GetPlacementTarget(FrameworkElement element)
        {
            return (FrameworkElement)element.GetValue(PlacementTargetProperty);
        }

        /// <summary>
        /// Sets the placement target.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetPlacementTarget(FrameworkElement element, FrameworkElement value)
        {
            element.SetValue(PlacementTargetProperty, value);
        }

        /// <summary>
        /// Called when [placement target changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="eventArgs">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnPlacementTargetChanged(DependencyObject dependencyObject,
                                                     DependencyPropertyChangedEventArgs eventArgs)
        {
            FrameworkElement frameworkElement = (FrameworkElement)dependencyObject;

            // Removing the handler before adding it keeps a single subscription when the target is
            // set more than once, so one load never applies the shift twice.
            frameworkElement.Loaded -= OnPlacementTargetChanged;
            frameworkElement.Loaded += OnPlacementTargetChanged;
        }

        /// <summary>
        /// Called when [placement target changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private static async void OnPlacementTargetChanged(object sender, RoutedEventArgs eventArgs)
        {
            // Awaiting lets the rest run in a later dispatcher turn after Loaded returns, before
            // ActualWidth and relative positions are read.
            await Task.Delay(1);

            FrameworkElement frameworkElement = (FrameworkElement)sender;

            FrameworkElement placementElement = GetPlacementTarget(frameworkElement);

            if (frameworkElement is null || placementElement is null) return;

            TranslateTransform translateTransform = frameworkElement.RenderTransform as TranslateTransform;

            if (translateTransform is null)
            {
                translateTransform = new TranslateTransform();

                frameworkElement.RenderTransform = translateTransform;
            }
            else if (translateTransform is Freezable freezable && freezable.IsFrozen)
            {
                translateTransform = (TranslateTransform)freezable.Clone();

                frameworkElement.RenderTransform = translateTransform;
            }

            Point middleToolTip = new Point(frameworkElement.ActualWidth / 2, 0);
            Point targetPoint = frameworkElement.TranslatePoint(middleToolTip, placementElement);
            // For example, an element 100 wide whose top-centre maps to x=60 inside a target 200
            // wide gets X += 100 - 60 = 40.
            translateTransform.X += placementElement.ActualWidth / 2 - targetPoint.X;
        }
    }
}
