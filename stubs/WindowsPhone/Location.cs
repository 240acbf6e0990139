// Stand-in for the Windows Phone SDK's location service: the device's positions come from
// GeoCoordinateWatcher.Report (the host's "gps" command) and go to every started watcher.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Device.Location
{
    public enum GeoPositionAccuracy { Default, High }

    public enum GeoPositionStatus { Ready, Initializing, NoData, Disabled }

    public class GeoCoordinate
    {
        /// <summary>
        /// Any values are accepted here. The platform's GeoCoordinate throws
        /// ArgumentOutOfRangeException for a latitude outside -90 to 90 or a longitude outside -180
        /// to 180.
        /// </summary>
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public double Speed { get; set; } = double.NaN;
        public double HorizontalAccuracy { get; set; } = double.NaN;
        public double VerticalAccuracy { get; set; } = double.NaN;

        public bool IsUnknown
        {
            get { return double.IsNaN(Latitude) || double.IsNaN(Longitude); }
        }
    }

    public class GeoPosition<T>
    {
        public DateTimeOffset Timestamp { get; set; }
        public T Location { get; set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        public GeoPosition<T> Position { get; set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatus Status { get; set; }
    }

    public class GeoCoordinateWatcher : IDisposable
    {
        private static readonly List<GeoCoordinateWatcher> Started = new List<GeoCoordinateWatcher>();

        public GeoCoordinateWatcher(GeoPositionAccuracy desiredAccuracy)
        {
            DesiredAccuracy = desiredAccuracy;
            Status = GeoPositionStatus.Disabled;
        }

        public GeoPositionAccuracy DesiredAccuracy { get; private set; }
        /// <summary>
        /// The value is stored but never read in this stub, so every Report reaches every started
        /// watcher. The platform's watcher holds back positions that have moved less than this
        /// distance.
        /// </summary>
        public double MovementThreshold { get; set; }
        public GeoPositionStatus Status { get; private set; }
        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;
        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        public void Start()
        {
            Started.Add(this);
            SetStatus(GeoPositionStatus.Initializing);
        }

        public void Stop()
        {
            Started.Remove(this);
            SetStatus(GeoPositionStatus.Disabled);
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// The device's next position, given to every started watcher.
        /// </summary>
        public static void Report(GeoCoordinate location)
        {
            foreach (var watcher in Started.ToList())
            {
                watcher.SetStatus(GeoPositionStatus.Ready);
                watcher.PositionChanged?.Invoke(watcher, new GeoPositionChangedEventArgs<GeoCoordinate>
                {
                    Position = new GeoPosition<GeoCoordinate> { Timestamp = DateTimeOffset.Now, Location = location }
                });
            }
        }

        private void SetStatus(GeoPositionStatus status)
        {
            if (Status != status)
            {
                Status = status;
                StatusChanged?.Invoke(this, new GeoPositionStatusChangedEventArgs { Status = status });
            }
        }
    }
}
