/*
 * Entity class for a stored record with a key and seventeen D fields, plus the Entity Framework
 * context that exposes these records as the Diploms set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace FillBlank.Model
{
    public class Diplom
    {
        public Diplom()
        { }

        [Key]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Required on D1 makes Entity Framework reject a null string when saving. D0 and D2 are
        /// non-nullable DateTime, so they always hold a value.
        /// </summary>
        [Required]
        public DateTime D0 { get; set; }

        [Required]
        public string D1 { get; set; }

        public DateTime D2 { get; set; }
        public string D3 { get; set; }
        public string D4 { get; set; }
        public string D5 { get; set; }
        public string D6 { get; set; }
        public string D7 { get; set; }
        public string D8 { get; set; }
        public string D9 { get; set; }
        public string D10 { get; set; }
        public string D11 { get; set; }
        public string D12 { get; set; }
        public string D13 { get; set; }
        public string D14 { get; set; }
        public string D15 { get; set; }
        public string D16 { get; set; }        
    }

    class BlankContext : DbContext
    {
        public BlankContext()
            : base("name=BlankDBContext")
        {           
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }

        public DbSet<Diplom> Diploms { get; set; }
    }
}
