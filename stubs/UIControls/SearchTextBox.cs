// Stand-in for the SearchTextBox of the UIControls assembly, which can't be had: a TextBox
// that raises the routed event Search when its text changes and when Enter is pressed, so
// LehrkraftauswahlControl filters the teacher list by the text typed. Escape clears the text.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace UIControls
{
    public class SearchTextBox : TextBox
    {
        public static readonly RoutedEvent SearchEvent =
            EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                typeof(SearchTextBox));

        public event RoutedEventHandler Search
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            RaiseSearchEvent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                RaiseSearchEvent();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                Text = "";
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        private void RaiseSearchEvent()
        {
            RaiseEvent(new RoutedEventArgs(SearchEvent, this));
        }
    }
}
