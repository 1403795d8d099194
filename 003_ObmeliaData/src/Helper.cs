using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Obmelia.Data
{
    /// <summary>
    /// Überträgt die Zeilen einer Tabelle in Datensätze: jede Spalte in die Eigenschaft gleichen
    /// Namens (Groß-/Kleinschreibung egal), DBNull als null. Eigenschaften ohne Spalte bleiben leer.
    /// </summary>
    internal static class Helper
    {
        #region Methoden

        /// <summary>
        /// Alle Zeilen der Tabelle als Liste von Datensätzen.
        /// </summary>
        internal static List<T> ToList<T>(DataTable table) where T : new()
        {
            var liste = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                liste.Add(ConvertToEntity<T>(row));
            }
            return liste;
        }

        /// <summary>
        /// Eine Zeile als Datensatz; null, wenn es die Zeile nicht gibt.
        /// </summary>
        internal static T ConvertToEntity<T>(DataRow row) where T : new()
        {
            if (row == null) return default(T);
            var entity = new T();
            foreach (DataColumn column in row.Table.Columns)
            {
                var property = typeof(T).GetProperty(column.ColumnName,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite) continue;
                var wert = row[column];
                if (wert == DBNull.Value)
                {
                    if (!property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null)
                        property.SetValue(entity, null);
                    continue;
                }
                var typ = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(entity, typ.IsInstanceOfType(wert) ? wert : Convert.ChangeType(wert, typ));
            }
            return entity;
        }

        #endregion
    }
}
