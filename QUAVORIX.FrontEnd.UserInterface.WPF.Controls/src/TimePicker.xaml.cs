/*
 * A WPF user control for choosing a time: an hour, a minute and, in 12-hour format, an AM/PM
 * marker, each picked in its own arrow picker (apHours, apMinutes, apStatus). Hour, Minute and
 * Status are coerced dependency properties. Their change callbacks select the matching
 * TimePickerData item in the picker and recompute the read-only Time, adding 12 hours when Status
 * is PM in 12-hour format. In the other direction, the pickers' SelectedItemChanged handlers write
 * the chosen Value back to these properties. The item lists are built only in UserControl_Loaded
 * from TimeFormat and StepMinute, so those values must be set before the control loads to shape
 * the lists. Pressing a minute arrow at either end of the minute list moves Hour up or down by
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Logica di interazione per TimePicker.xaml
    /// </summary>
    public partial class TimePicker : UserControl
    {
        /// <summary>
        /// Chooses between 24-hour and AM/PM mode; Loaded also reads it to decide whether the hour
        /// list has 24 or 12 entries.
        /// </summary>
        public static readonly DependencyProperty TimeFormatProperty =
            DependencyProperty.Register("TimeFormat", typeof(TimeFormats),
                typeof(TimePicker), new PropertyMetadata(TimeFormatColumnCallBack));
        public TimeFormats TimeFormat
        {
            get => (TimeFormats)GetValue(TimeFormatProperty);
            set => SetValue(TimeFormatProperty, value);
        }
        /// <summary>
        /// With _24Hours the AM/PM picker is collapsed and its grid column shrinks to zero width;
        /// any other value shows it again at one star share. Only layout changes here: the hour
        /// list is not rebuilt and Hour and Time are left as they are.
        /// </summary>
        private static void TimeFormatColumnCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is TimePicker p)
            {
                if ((TimeFormats)args.NewValue == TimeFormats._24Hours)
                {
                    p.apStatus.Visibility = Visibility.Collapsed;
                    p.colStatus.Width = new GridLength(0);
                }
                else
                {
                    p.apStatus.Visibility = Visibility.Visible;
                    p.colStatus.Width = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Spacing of the minute list, default 1; the arrow handlers also use it to find the value
        /// of the last minute item.
        /// </summary>
        public static readonly DependencyProperty StepMinuteProperty =
            DependencyProperty.Register("StepMinute", typeof(int), typeof(TimePicker),
                new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.None));
        public int StepMinute
        {
            get => (int)GetValue(StepMinuteProperty);
            set => SetValue(StepMinuteProperty, value);
        }

        /// <summary>
        /// Defaults to an orange brush; AffectsRender asks for a new render pass whenever it
        /// changes.
        /// </summary>
        public static readonly DependencyProperty TileBackgroundProperty = DependencyProperty.Register(
            "TileBackground",
            typeof(Brush),
            typeof(TimePicker),
            new FrameworkPropertyMetadata(
                new SolidColorBrush(Colors.Orange),
                FrameworkPropertyMetadataOptions.AffectsRender
            )
        );
        public Brush TileBackground
        {
            get => (Brush)GetValue(TileBackgroundProperty);
            set => SetValue(TileBackgroundProperty, value);
        }

        public static readonly DependencyProperty TileForegroundProperty = DependencyProperty.Register(
            "TileForeground",
            typeof(Brush),
            typeof(TimePicker),
            new FrameworkPropertyMetadata(
                new SolidColorBrush(Colors.White),
                FrameworkPropertyMetadataOptions.AffectsRender)
        );
        public Brush TileForeground
        {
            get => (Brush)GetValue(TileForegroundProperty);
            set => SetValue(TileForegroundProperty, value);
        }

        /// <summary>
        /// No default value is given, so Hour starts at the int default of 0; each new value is
        /// coerced first and then passed to OnHourChanged.
        /// </summary>
        public static readonly DependencyProperty HourProperty = DependencyProperty.Register(
            "Hour",
            typeof(int),
            typeof(TimePicker),
            new FrameworkPropertyMetadata(
                OnHourChanged,
                CoerceHourValue)
            );
        public int Hour
        {
            get => (int)GetValue(HourProperty);
            set => SetValue(HourProperty, value);
        }
        /// <summary>
        /// In AM/PM mode Hour holds 0–11, so PM adds 12: Hour 3 with Minute 30 and Status PM gives
        /// a Time of 15:30. The pickers' handlers can write back the same value, but WPF raises no
        /// change callback for an equal value, so the two sides do not loop.
        /// </summary>
        private static void OnHourChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is TimePicker p)
            {
                int _val = (int)e.NewValue;
                p.apHours.SelectedItem = p.apHours.Items
                    .Cast<TimePickerData>()
                    .FirstOrDefault(x => x.Value == _val);
                if (p.TimeFormat == TimeFormats._24Hours)
                    p.Time = new TimeSpan(_val, p.Minute, 0);
                else if (p.Status == TwelveHourClockStatus.AM)
                    p.Time = new TimeSpan(_val, p.Minute, 0);
                else if (p.Status == TwelveHourClockStatus.PM)
                    p.Time = new TimeSpan(_val + 12, p.Minute, 0);
            }
        }
        /// <summary>
        /// Hours above the range wrap by the current cycle and negative hours become 0: 25 becomes
        /// 1 in 24-hour mode, 13 becomes 1 in AM/PM mode, and -1 becomes 0 in both. Because of
        /// this, Hour++ from 23 (or 11) rolls over to 0.
        /// </summary>
        private static object CoerceHourValue(DependencyObject sender, object value)
        {
            int v = (int)value;

            if (sender is TimePicker p)
            {

                switch (p.TimeFormat)
                {
                    case TimeFormats._24Hours:
                        if (v > 23)
                            v %= 24;
                        if (v < 0)
                            v = 0;
                        break;
                    case TimeFormats._AMPM:
                        if (v > 11)
                            v %= 12;
                        if (v < 0)
                            v = 0;
                        break;
                }
            }
            return v;
        }

        /// <summary>
        /// The default is read once, when the static field is initialized, so every instance
        /// defaults to the minute of the clock at that moment, not the minute when the instance is
        /// created.
        /// </summary>
        public static readonly DependencyProperty MinuteProperty = DependencyProperty.Register(
            "Minute",
            typeof(int),
            typeof(TimePicker),
            new FrameworkPropertyMetadata(
                DateTime.Now.Minute,
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnMinuteChanged,
                CoerceMinuteValue)
            );
        public int Minute
        {
            get => (int)GetValue(MinuteProperty);
            set => SetValue(MinuteProperty, value);
        }
        /// <summary>
        /// This also reselects the hour item and rebuilds Time from the current Hour: Minute 45
        /// with Hour 10 and Status PM in AM/PM mode gives 22:45.
        /// </summary>
        private static void OnMinuteChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is TimePicker p)
            {
                int _hour = p.Hour;
                int _val = (int)e.NewValue;
                p.apHours.SelectedItem = p.apHours.Items
                    .Cast<TimePickerData>()
                    .FirstOrDefault(x => x.Value == _hour);
                p.apMinutes.SelectedItem = p.apMinutes.Items
                    .Cast<TimePickerData>()
                    .FirstOrDefault(x => x.Value == _val);
                if (p.TimeFormat == TimeFormats._24Hours)
                    p.Time = new TimeSpan(_hour, _val, 0);
                else if (p.Status == TwelveHourClockStatus.AM)
                    p.Time = new TimeSpan(_hour, _val, 0);
                else if (p.Status == TwelveHourClockStatus.PM)
                    p.Time = new TimeSpan(_hour + 12, _val, 0);
            }
        }
        /// <summary>
        /// Unlike hours, minutes are clamped rather than wrapped: 75 becomes 59 and -5 becomes 0.
        /// </summary>
        private static object CoerceMinuteValue(DependencyObject sender, object value)
        {
            int v = (int)value;
            if (v > 59)
                v = 59;
            if (v < 0) v = 0;
            return v;
        }

        /// <summary>
        /// Like Minute, this default is fixed when the type is initialized: the value cast from 0
        /// before noon and from 1 from noon on.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(
            "Status",
            typeof(TwelveHourClockStatus),
            typeof(TimePicker),
            new FrameworkPropertyMetadata(
                (TwelveHourClockStatus)(DateTime.Now.Hour < 12 ? 0 : 1),
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnStatusChanged,
                CoerceStatusValue)
            );
        public TwelveHourClockStatus Status
        {
            get => (TwelveHourClockStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }
        /// <summary>
        /// In 24-hour mode Status is ignored and Time is just Hour:Minute. In AM/PM mode, switching
        /// to PM adds 12, so Hour 7 gives 19.
        /// </summary>
        private static void OnStatusChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is TimePicker p)
            {
                TwelveHourClockStatus _val = (TwelveHourClockStatus)e.NewValue;
                p.apStatus.SelectedItem = p.apStatus.Items
                    .Cast<TimePickerData>()
                    .FirstOrDefault(x => x.Value == (int)_val);
                if (p.TimeFormat == TimeFormats._24Hours)
                    p.Time = new TimeSpan(p.Hour, p.Minute, 0);
                else
                {
                    switch (_val)
                    {
                        case TwelveHourClockStatus.AM:
                            p.Time = new TimeSpan(p.Hour, p.Minute, 0);
                            break;
                        case TwelveHourClockStatus.PM:
                            p.Time = new TimeSpan(p.Hour + 12, p.Minute, 0);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Out-of-range enum values are clamped by their integer value: below 0 gives AM and above
        /// 1 gives PM. The upper check reads the untouched copy t.
        /// </summary>
        private static object CoerceStatusValue(DependencyObject sender, object value)
        {
            TwelveHourClockStatus v = (TwelveHourClockStatus)value;
            TwelveHourClockStatus t = v;
            if ((int)v < 0)
                v = TwelveHourClockStatus.AM;
            if ((int)t > 1)
                v = TwelveHourClockStatus.PM;
            return v;
        }

        /// <summary>
        /// Time is read-only to callers and is written only through the protected setter by the
        /// Hour, Minute and Status callbacks. Until one of them fires, Time keeps the time of day
        /// captured when the type was initialized.
        /// </summary>
        private static readonly DependencyPropertyKey TimePropertyKey = DependencyProperty.RegisterReadOnly(
                "Time",
                typeof(TimeSpan),
                typeof(TimePicker),
                new FrameworkPropertyMetadata(DateTime.Now.TimeOfDay)
            );
        public static readonly DependencyProperty TimeProperty = TimePropertyKey.DependencyProperty;
        public TimeSpan Time
        {
            get => (TimeSpan)GetValue(TimeProperty);
            protected set => SetValue(TimePropertyKey, value);
        }

        #region Constructor

        public TimePicker()
        {
            InitializeComponent();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the three item lists and selects the items that match the current Hour, Minute
        /// and Status. Each arrow handler is removed before it is added so that only one
        /// subscription is left, because WPF can raise Loaded more than once for the same control.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // HOURS
            var itemsSourceHours = BuildHoursList();
            // Set the ItemSource property
            apHours.Items = itemsSourceHours;
            // Set the selected hour
            apHours.SelectedItem = itemsSourceHours.Cast<TimePickerData>().FirstOrDefault(x => x.Value == Hour);

            // MINUTE
            var itemsSourceMinutes = BuildMinuteList();
            // Set the ItemSource property
            apMinutes.Items = itemsSourceMinutes;
            // Set the selected minute
            apMinutes.SelectedItem = itemsSourceMinutes.Cast<TimePickerData>().FirstOrDefault(x => x.Value == Minute);

            // STATUS
            var itemsSourceStatus = BuildStatusList();
            // Set the ItemSource property
            apStatus.Items = itemsSourceStatus;
            // Set the selected status
            apStatus.SelectedItem = itemsSourceStatus.Cast<TimePickerData>().FirstOrDefault(x => x.Value == (int)Status);

            /// Arrow button pressed
            apMinutes.rpUp.IsMouseCapturedChanged -= RpUp_IsMouseCapturedChanged;
            apMinutes.rpDown.IsMouseCapturedChanged -= RpDown_IsMouseCapturedChanged;
            apMinutes.rpUp.IsMouseCapturedChanged += RpUp_IsMouseCapturedChanged;
            apMinutes.rpDown.IsMouseCapturedChanged += RpDown_IsMouseCapturedChanged;
        }

        /// <summary>
        /// Reacts only when the up arrow gains mouse capture, which happens when it is pressed.
        /// Items.Count × StepMinute − StepMinute is the value of the last minute item: with a step
        /// of 15 there are 4 items and 4×15−15 = 45. Pressing up while 45 is selected increments
        /// Hour.
        /// </summary>
        private void RpUp_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                int steps = apMinutes.Items.Count * StepMinute;
                if (apMinutes.SelectedItem is TimePickerData td && td.Value == steps - StepMinute)
                    Hour++;
            }
        }

        /// <summary>
        /// Mirrors the up arrow: pressing down while minute 0 is selected decrements Hour.
        /// </summary>
        private void RpDown_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                int steps = apMinutes.Items.Count * StepMinute;
                if (apMinutes.SelectedItem is TimePickerData td && td.Value == 0)
                    Hour--;
            }
        }


        /// <summary>
        /// Produces 0–23 in 24-hour mode or 0–11 in AM/PM mode, the same ranges CoerceHourValue
        /// allows; Name is left unset.
        /// </summary>
        private IList BuildHoursList()
        {
            int size = TimeFormat == TimeFormats._24Hours ? 24 : 12;
            IList source = new List<object>(size);
            foreach (int n in Enumerable.Range(0, size))
                source.Add(new TimePickerData { Value = n });
            return source;
        }

        /// <summary>
        /// Values start at 0 and go up by StepMinute while they stay below 60: a step of 15 gives
        /// 0, 15, 30, 45, and a step of 7 gives nine items from 0 to 56.
        /// </summary>
        private IList BuildMinuteList()
        {
            int step = StepMinute;
            IList source = new List<object>();
            for (int i = 0; i < 60; i += step)
                source.Add(new TimePickerData { Value = i });
            return source;
        }
        /// <summary>
        /// Values 0 and 1 are cast to TwelveHourClockStatus when picked and compared with
        /// (int)Status when reselected, so they must match the enum's numbers for AM and PM.
        /// </summary>
        private IList BuildStatusList()
        {
            var list = new List<object>(2)
            {
                new TimePickerData {Name = TwelveHourClockStatus.AM.ToString(), Value = 0},
                new TimePickerData {Name = TwelveHourClockStatus.PM.ToString(), Value = 1}
            };
            return list;
        }

        #endregion

        #region Value changed handlers

        /// <summary>
        /// Sends the picked value through CoerceHourValue and OnHourChanged; that callback
        /// reselects the same item, and if the picker reports it again, Hour is set to an equal
        /// value and no second change follows.
        /// </summary>
        private void ArrowPickerHours_SelectedItemChanged(object sender, EventArgs e)
        {
            if (apHours.SelectedItem is TimePickerData td)
                Hour = td.Value;
        }
        private void ArrowPickerMinutes_SelectedItemChanged(object sender, EventArgs e)
        {
            if (apMinutes.SelectedItem is TimePickerData td)
                Minute = td.Value;
        }
        private void ArrowPickerStatus_SelectedItemChanged(object sender, EventArgs e)
        {
            if (apStatus.SelectedItem is TimePickerData td)
                Status = (TwelveHourClockStatus)td.Value;
        }

        #endregion
    }

    /// <summary>
    /// Item held by the arrow pickers. Value is the number compared with Hour, Minute or Status,
    /// and Name is set only for the AM/PM items. Each setter raises PropertyChanged only when the
    /// stored value actually changes.
    /// </summary>
    public class TimePickerData : INotifyPropertyChanged
    {
        private string _name;
        private int _value;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }

        public int Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Value"));
                }
            }
        }
    }



}
