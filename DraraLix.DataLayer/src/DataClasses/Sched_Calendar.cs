/*
 * Maps a Sched_Calendars row whose composite key is Sched_Name then Calendar_Name, with Calendar
 * held as raw bytes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    [Table("Sched_Calendars")]
    public class Sched_Calendar
    {
        [Column(Order = 0), Key, StringLength(100)]
        public string Sched_Name { get; set; }
        [Key, Column(Order = 1), StringLength(200)]
        public string Calendar_Name { get; set; }
        public byte[] Calendar { get; set; }
    }
}
