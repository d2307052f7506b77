namespace MordheimLedgerApp.Features.Warbands.Scroll
{
    public enum ScrollMonitorType { All }

    /// <summary>The warband page's scrolled content. The XAML sets its scroll tuning values; nothing here reads them.</summary>
    public class ScrollMonitorView : ContentView
    {
        public bool DisableElastic { get; set; }
        public double MinDistanceToScroll { get; set; }
        public bool DelayVisibility { get; set; }
        public double DelayAlphaValue { get; set; }
        public uint Duration { get; set; }
        public ScrollMonitorType MonitorType { get; set; }
    }
}

namespace MordheimLedgerApp.Features.Warbands.Announcements
{
    /// <summary>The warband page's announcements block; it has no content of its own.</summary>
    public class AnnouncementsView : ContentView;
}
