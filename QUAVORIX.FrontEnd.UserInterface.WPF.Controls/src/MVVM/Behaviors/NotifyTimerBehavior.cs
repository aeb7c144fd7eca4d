using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows.Interactivity;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.MVVM.Behaviors
{
    /// <summary>
    /// Notifies the specified dependency property of the attached control after the specified interval, in milliseconds. To be used on FrameworkElement controls.
    /// </summary>
    public class NotifyTimerBehavior :  Behavior<FrameworkElement>
    {
        /// <summary>
        /// Gets or sets the dependency property to be notified.
        /// </summary>
        /// <value>
        /// The notify property.
        /// </value>
        public DependencyProperty NotifyProperty
        {
            get { return GetValue(NotifyPropertyProperty) as DependencyProperty; }
            set { SetValue(NotifyPropertyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the notification interval, in milliseconds.
        /// </summary>
        /// <value>
        /// The notify interval.
        /// </value>
        public int NotifyInterval
        {
            get { return (int)GetValue(NotifyIntervalProperty); }
            set { SetValue(NotifyIntervalProperty, value); }
        }

        readonly DispatcherTimer _timer = new DispatcherTimer(DispatcherPriority.DataBind);

        public static readonly DependencyProperty NotifyPropertyProperty = DependencyProperty.Register("NotifyProperty", typeof(DependencyProperty), typeof(NotifyTimerBehavior));
        public static readonly DependencyProperty NotifyIntervalProperty = DependencyProperty.Register("NotifyInterval", typeof(int), typeof(NotifyTimerBehavior));

        void _timer_Tick(object sender, EventArgs e)
        {
            // Skips this tick if the timer lock is already held, so updates never stack; the Tick
            // handler runs on the dispatcher thread.
            if (!System.Threading.Monitor.TryEnter(_timer))
                return;
            try
            {
                // Does nothing when the element is detached, no property is set, or the property
                // has no binding.
                if (AssociatedObject != null && NotifyProperty != null)
                    BindingOperations.GetBindingExpression(AssociatedObject, NotifyProperty)?.UpdateTarget();
            }
            finally
            {
                System.Threading.Monitor.Exit(_timer);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        protected override void OnDetaching()
        {
            // The Loaded and Unloaded handlers are removed here and the timer is stopped.
            _timer.Stop();
            _timer.Tick -= _timer_Tick;
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // An unset interval defaults to 1000 ms, written back so later loads reuse it.
            if (NotifyInterval == 0)
                NotifyInterval = 1000;

            _timer.Interval = TimeSpan.FromMilliseconds(NotifyInterval);
            // Removing before adding keeps one handler when the element is loaded again after an
            // unload.
            _timer.Tick -= _timer_Tick;
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }

        void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stopping on unload ends refreshes while the element is off screen; Loaded restarts
            // it.
            _timer.Stop();
        }
    }
}
