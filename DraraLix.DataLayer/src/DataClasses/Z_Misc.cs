/*
 * Entity classes mapping two scheduler trigger tables. Sched_Trigger holds each trigger's core
 * row, with navigation collections to related cron, simple, simprop and job-detail rows.
 * Sched_Simprop_Trigger holds generic string, int, long, decimal and bool slots for one trigger.
 * Both use the three-part key Sched_Name, Trigger_Name, Trigger_Group, and Sched_Trigger adds
 * read-only DateTime views over its tick-count columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DraraLix.DataLayer.DataClasses
{
    [Table("Sched_Simprop_Triggers")]
    public class Sched_Simprop_Trigger
    {
        /// <summary>
        /// Column(Order) fixes each part's place in the composite key: 0 here, then Trigger_Name at
        /// 1 and Trigger_Group at 2.
        /// </summary>
        [Key, Column(Order = 0), StringLength(100)]
        public string Sched_Name { get; set; }

        [Key, Column(Order = 1), StringLength(150)]
        public string Trigger_Name { get; set; }

        [Key, Column(Order = 2), StringLength(150)]
        public string Trigger_Group { get; set; }

        /// <summary>
        /// StringLength caps each text slot at 512 characters; the numeric and bool slots below are
        /// non-nullable, so an absent value reads as 0 or false.
        /// </summary>
        [StringLength(512)]
        public string Str_Prop_1 { get; set; }

        [StringLength(512)]
        public string Str_Prop_2 { get; set; }

        [StringLength(512)]
        public string Str_Prop_3 { get; set; }

        public int Int_Prop_1 { get; set; }

        public int Int_Prop_2 { get; set; }

        public long Long_Prop_1 { get; set; }

        public long Long_Prop_2 { get; set; }

        public decimal Dec_Prop_1 { get; set; }

        public decimal Dec_Prop_2 { get; set; }

        public bool Bool_Prop_1 { get; set; }

        public bool Bool_Prop_2 { get; set; }
    }


    [Table("Sched_Triggers")]
    public class Sched_Trigger
    {
        /// <summary>
        /// Starting every navigation collection empty lets a new trigger have child rows added
        /// without null checks.
        /// </summary>
        public Sched_Trigger()
        {
            this.Sched_Cron_Triggers = new Collection<Sched_Cron_Trigger>();
            this.Sched_Simple_Triggers = new Collection<Sched_Simple_Trigger>();
            this.Sched_Simprop_Triggers = new Collection<Sched_Simprop_Trigger>();
            this.Sched_Job_Details = new Collection<Sched_Job_Detail>();
        }

        [Key, Column(Order = 0), StringLength(100)]
        public string Sched_Name { get; set; }

        [Key, Column(Order = 1), StringLength(150)]
        public string Trigger_Name { get; set; }

        [Key, Column(Order = 2), StringLength(150)]
        public string Trigger_Group { get; set; }

        [StringLength(150)]
        public string Job_Name { get; set; }

        [StringLength(150)]
        public string Job_Group { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        public long? Next_Fire_Time { get; set; }

        [NotMapped]
        public DateTime? NextFireTime
        {
            get
            {
                // The stored value is read as DateTime ticks in 100-nanosecond units, so
                // 10,000,000 gives one second after DateTime.MinValue, and null stays null. A
                // value outside DateTime's range makes the constructor throw.
                long? value = this.Next_Fire_Time;

                if (value != null)
                    return new DateTime(value.Value);
                else
                    return null;
            }
        }

        public long? Prev_Fire_Time { get; set; }

        [NotMapped]
        public DateTime? PrevFireTime
        {
            get
            {
                long? value = this.Prev_Fire_Time;

                if (value != null)
                    return new DateTime(value.Value);
                else
                    return null;
            }
        }

        public int? Priority { get; set; }

        [StringLength(16)]
        public string Trigger_State { get; set; }

        [StringLength(8)]
        public string Trigger_Type { get; set; }

        /// <summary>
        /// Unlike the other time columns this one is not nullable, so StartTime always returns a
        /// DateTime; 0 maps to DateTime.MinValue.
        /// </summary>
        public long Start_Time { get; set; }

        [NotMapped]
        public DateTime StartTime
        {
            get
            {
                return new DateTime(this.Start_Time);
            }
        }

        public long? End_Time { get; set; }

        [NotMapped]
        public DateTime? EndTime
        {
            get
            {
                long? value = this.End_Time;

                if (value != null)
                    return new DateTime(value.Value);
                else
                    return null;
            }
        }

        [StringLength(200)]
        public string Calendar_Name { get; set; }

        public int? Misfire_Instr { get; set; }

        public byte[] Job_Data { get; set; }

        /// <summary>
        /// These four collections have public setters, so callers can replace the instances created
        /// in the constructor or set them to null.
        /// </summary>
        public virtual ICollection<Sched_Cron_Trigger> Sched_Cron_Triggers { get; set; }

        public virtual ICollection<Sched_Simple_Trigger> Sched_Simple_Triggers { get; set; }

        public virtual ICollection<Sched_Simprop_Trigger> Sched_Simprop_Triggers { get; set; }

        public virtual ICollection<Sched_Job_Detail> Sched_Job_Details { get; set; }
     }
}
