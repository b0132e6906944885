/*
 * Maps a Sched_Blob_Triggers row keyed by Sched_Name, Trigger_Name and Trigger_Group in that
 * column order, with Blob_Data held as raw bytes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    [Table("Sched_Blob_Triggers")]
    public class Sched_Blob_Trigger
    {
        [Key, Column(Order = 0), StringLength(100)]
        public string Sched_Name { get; set; }
        [Key, StringLength(150), Column(Order = 1)]
        public string Trigger_Name { get; set; }
        [Key, Column(Order = 2), StringLength(150)]
        public string Trigger_Group { get; set; }
        public byte[] Blob_Data { get; set; }
    }
}
