using System;
using System.Collections.Generic;
using System.Linq;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Utilities.Utilities;

namespace DraraLix.DataLayer.Models
{
    /// <summary>
    /// The system's configuration parameters (the Parameters table), edited as one list and saved together.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// All parameters by name, tracked by <paramref name="context"/> so that <see cref="Save"/> writes the edits.
        /// </summary>
        public static List<Parameter> All(IDraraLixDbContext context)
        {
            try
            {
                return context.Parameters.OrderBy(p => p.Name).ToList();
            }
            catch (Exception ex)
            {
                ex.AddCallingNamespace();
                throw;
            }
        }

        /// <summary>
        /// Saves the edited parameters; returns the number of rows written.
        /// </summary>
        public static int Save(IDraraLixDbContext context)
        {
            try
            {
                return context.SaveChanges();
            }
            catch (Exception ex)
            {
                ex.AddCallingNamespace();
                throw;
            }
        }
    }
}
