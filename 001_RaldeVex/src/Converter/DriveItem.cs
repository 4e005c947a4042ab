using Un4seen.Bass.AddOn.Cd;

namespace Converter
{
    /// <summary>One audio CD drive as BASS CD numbers it, with its track count and total length.</summary>
    public class DriveItem
    {
        public int DeviceNumber { get; private set; }
        public BASS_CD_INFO info { get; private set; }
        public int TotalTracks { get; private set; }
        public double TotalSecends { get; private set; }

        public DriveItem(int deviceNumber)
        {
            DeviceNumber = deviceNumber;
            info = BassCd.BASS_CD_GetInfo(deviceNumber);
            // BASS CD answers -1 for a drive with no disc, which counts as no tracks.
            TotalTracks = System.Math.Max(0, BassCd.BASS_CD_GetTracks(deviceNumber));
            for (int i = 0; i < TotalTracks; i++)
            {
                double length = BassCd.BASS_CD_GetTrackLengthSeconds(deviceNumber, i);
                if (length > 0)
                    TotalSecends += length;
            }
        }
    }
}
