/*
 * Plain data holder for one date: its weekday, a working-day flag and two integer values.
 */
namespace Obmelia.Business.Kalender
{
    using System;

    internal class Kalendertag
    {
        public DateTime Datum { get; set; }

        public int Freiertag { get; set; }
        public DayOfWeek Wochentag { get; set; }
        public bool Arbeitstag { get; set; }
        public int KrankheitstageId { get; set; }
    }
}
