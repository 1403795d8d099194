using System;
using System.Collections.Specialized;
using System.Windows;
using Obmelia.Ui.Dialogs.Presenters;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Dialogs.Views
{
    /// <summary>
    /// Beobachtet die Dialogs-Auflistung eines ViewModels. Im Fenster gesetzt mit
    /// dlg:DialogHost.Dialogs="{Binding Dialogs}" (xmlns:dlg="clr-namespace:Obmelia.Ui.Dialogs.Views").
    /// Jeder hinzugefügte Dialog wird sofort und modal angezeigt, also noch bevor Add zurückkehrt;
    /// die Auflistung selbst wird nicht verändert.
    /// </summary>
    public static class DialogHost
    {
        /// <summary>
        /// Das zuletzt angezeigte Add-Ereignis. Beobachten zwei offene Fenster dieselbe Auflistung,
        /// erhalten beide dasselbe Ereignis, und der Dialog wird nur einmal angezeigt.
        /// </summary>
        private static NotifyCollectionChangedEventArgs letzteAnzeige;

        public static readonly DependencyProperty DialogsProperty =
            DependencyProperty.RegisterAttached("Dialogs", typeof(INotifyCollectionChanged), typeof(DialogHost),
                new PropertyMetadata(null, OnDialogsChanged));

        public static INotifyCollectionChanged GetDialogs(DependencyObject obj)
        {
            return (INotifyCollectionChanged)obj.GetValue(DialogsProperty);
        }

        public static void SetDialogs(DependencyObject obj, INotifyCollectionChanged value)
        {
            obj.SetValue(DialogsProperty, value);
        }

        private static void OnDialogsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= Dialogs_CollectionChanged;
            }
            if (e.NewValue != null)
            {
                ((INotifyCollectionChanged)e.NewValue).CollectionChanged += Dialogs_CollectionChanged;
            }

            var window = d as Window;
            if (window != null)
            {
                window.Closed -= Window_Closed;
                window.Closed += Window_Closed;
            }
        }

        /// <summary>
        /// Ein geschlossenes Fenster beobachtet die Auflistung nicht weiter.
        /// </summary>
        private static void Window_Closed(object sender, EventArgs e)
        {
            var dialogs = GetDialogs((Window)sender);
            if (dialogs != null)
            {
                dialogs.CollectionChanged -= Dialogs_CollectionChanged;
            }
        }

        private static void Dialogs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add || ReferenceEquals(e, letzteAnzeige))
            {
                return;
            }
            letzteAnzeige = e;

            foreach (var dialog in e.NewItems)
            {
                if (dialog is MessageBoxViewModel)
                {
                    new MessageBoxPresenter().Show((MessageBoxViewModel)dialog);
                }
                else if (dialog is FolderBrowserDialogViewModel)
                {
                    new FolderBrowserDialogPresenter().Show((FolderBrowserDialogViewModel)dialog);
                }
            }
        }
    }
}
