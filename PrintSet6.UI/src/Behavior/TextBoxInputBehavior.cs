using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrintSet6.UI.Behavior
{
    /// <summary>
    /// Attached behaviour that limits a TextBox to digits, plus '.' when IsDotAllowed is set, for
    /// both typed and pasted text.
    /// </summary>
    public class TextBoxInputBehavior
    {
        public static readonly DependencyProperty IsNumericOnlyProperty =
            DependencyProperty.RegisterAttached("IsNumericOnly",
                                      typeof(bool),
                                      typeof(TextBoxInputBehavior),
                                      new PropertyMetadata(false, OnIsNumericOnlyChanged));


        /// <summary>
        /// Gets the is numeric.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns></returns>
        public static bool GetIsNumericOnly(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsNumericOnlyProperty);
        }

        /// <summary>
        /// Sets the is numeric.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsNumericOnly(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsNumericOnlyProperty, value);
        }

        /// <summary>
        /// Hooks nothing itself: the filters that IsNumericOnly hooks read it at input time.
        /// </summary>
        public static readonly DependencyProperty IsDotAllowedProperty =
            DependencyProperty.RegisterAttached("IsDotAllowed",
                                      typeof(bool),
                                      typeof(TextBoxInputBehavior),
                                      new PropertyMetadata(false));

        public static bool GetIsDotAllowed(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsDotAllowedProperty);
        }

        public static void SetIsDotAllowed(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsDotAllowedProperty, value);
        }

        /// <summary>
        /// Called when [is numeric only changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="eventArgs">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsNumericOnlyChanged(DependencyObject dependencyObject,
                                                   DependencyPropertyChangedEventArgs eventArgs)
        {
            TextBox textBox = dependencyObject as TextBox;

            if (textBox is null) return;

            if ((bool)eventArgs.NewValue)
            {
                textBox.PreviewTextInput += TextBox_PreviewTextInput;

                DataObject.AddPastingHandler(textBox, OnPaste);
            }
            else
            {
                textBox.PreviewTextInput -= TextBox_PreviewTextInput;

                DataObject.RemovePastingHandler(textBox, OnPaste);
            }
        }

        /// <summary>
        /// Texts the box preview text input.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs eventArgs)
        {
            TextBox textBox = sender as TextBox;

            eventArgs.Handled = !IsTextAllowed(eventArgs.Text, textBox);
        }

        /// <summary>
        /// Called when [paste].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="DataObjectPastingEventArgs"/> instance containing the event data.</param>
        private static void OnPaste(object sender, DataObjectPastingEventArgs eventArgs)
        {
            // Only string clipboard data is checked; any other format is refused outright rather
            // than passed through.
            if (eventArgs.DataObject.GetDataPresent(typeof(string)))
            {
                String text = (String)eventArgs.DataObject.GetData(typeof(string));

                TextBox textBox = sender as TextBox;

                if (!IsTextAllowed(text, textBox))
                {
                    eventArgs.CancelCommand();
                }
            }
            else
            {
                eventArgs.CancelCommand();
            }
        }

        /// <summary>
        /// Determines whether [is text allowed] [the specified text].
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="textBox">The text box.</param>
        /// <returns>
        ///   <c>true</c> if [is text allowed] [the specified text]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsTextAllowed(string text, TextBox textBox)
        {
            if (GetIsDotAllowed(textBox))
            {
                Regex dotRegex = new Regex("[^0-9.]+");

                // The pattern finds any run of characters outside the allowed set; no match means
                // every character is allowed, which also holds for an empty string.
                return !dotRegex.IsMatch(text);
            }

            Regex regex = new Regex("[^0-9]+");

            return !regex.IsMatch(text);
        }
    }
}
