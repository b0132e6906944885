using System;
using System.Collections.Generic;
using System.Linq;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Maps the GUID identifiers stored in PQDIF files to an enumeration and back. Each table fills
    /// its pairs in <see cref="FillTypeList"/>; an instance may also hold one value of the table.
    /// </summary>
    /// <typeparam name="T">The enumeration the identifiers stand for.</typeparam>
    public abstract class AbstractGuidEnum<T>
    {
        private readonly Dictionary<Guid, T> m_typeList = new Dictionary<Guid, T>();

        protected AbstractGuidEnum()
        {
            FillTypeList(m_typeList);
        }

        protected AbstractGuidEnum(Guid guid)
            : this()
        {
            Guid = guid;
            Type = Convert(guid);
        }

        protected AbstractGuidEnum(T type)
            : this()
        {
            Type = type;
            Guid = Convert(type);
        }

        /// <summary>
        /// The identifier of the value this instance holds.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// The value this instance holds.
        /// </summary>
        public T Type { get; set; }

        /// <summary>
        /// Gives the value of an identifier; an unknown identifier gives the default value.
        /// </summary>
        public T Convert(Guid guid)
        {
            T type;
            return m_typeList.TryGetValue(guid, out type) ? type : default(T);
        }

        /// <summary>
        /// Gives the identifier of a value; a value without one gives <see cref="System.Guid.Empty"/>.
        /// </summary>
        public Guid Convert(T type)
        {
            return m_typeList.Where(pair => EqualityComparer<T>.Default.Equals(pair.Value, type)).Select(pair => pair.Key).FirstOrDefault();
        }

        protected abstract void FillTypeList(Dictionary<Guid, T> typeList);
    }
}
