/*
 * Maps a Sched_Cron_Triggers row as five string columns, with no key, length or order attributes
 * set here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    [Table("Sched_Cron_Triggers")]
    public class Sched_Cron_Trigger
    {
        public string Sched_Name { get; set; }
        public string Trigger_Name { get; set; }
        public string Trigger_Group { get; set; }
        public string Cron_Expression { get; set; }
        public string Time_Zone_Id { get; set; }
    }
}
