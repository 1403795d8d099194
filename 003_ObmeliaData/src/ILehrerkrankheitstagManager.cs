/*
 * Declares the data access for Lehrerkrankheitstag records: single-record create, update and
 * delete, bulk members, and lookups by id, by teacher or in full. The record fields travel as one
 * long positional parameter list, repeated across several members.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    /// <summary>
    /// Interface für Lehrerkrankheitstag
    /// </summary>
    public interface ILehrerkrankheitstagManager
    {
        /// <summary>
        /// Returns an int. lehrerId ties the record to a teacher, and FindByLehrerstammdatum later
        /// filters on that same id.
        /// </summary>
        int Add(int schulnummer, int lehrerId, int abwTage, DateTime datumBeginn, DateTime datumEnde, 
            int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, 
            int massnahmenStatus, int plausiStatus, int LfdNr);
        void Delete(int id);
        /// <summary>
        /// Takes the same values as Add except lehrerId, so the teacher of an existing record is
        /// not passed when it is updated.
        /// </summary>
        void Update(int id, int schulnummer, int abwTage, DateTime datumBeginn, DateTime datumEnde, 
            int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage,
            int massnahmenStatus, int plausiStatus, int LfdNr);
        /// <summary>
        /// Takes ready-made Lehrerkrankheitstag objects, whereas Update takes loose values.
        /// </summary>
        void UpdateList(List<Lehrerkrankheitstag> lehrerkrankheitstagList);
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void BulkFill();
        /// <summary>
        /// Has exactly Update's parameter list, in the same order.
        /// </summary>
        void BulkUpdate(int id, int schulnummer, int abwTage, DateTime datumBeginn, DateTime datumEnde,
            int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage,
            int massnahmenStatus, int plausiStatus, int LfdNr);
        /// <summary>
        /// The only bulk member that returns a value, an int.
        /// </summary>
        int BulkSave();
        /// <summary>
        /// Repeats Update's full parameter list, LfdNr included, even though the name points to a
        /// single field.
        /// </summary>
        void SetLfdNr(int id, int schulnummer, int abwTage, DateTime datumBeginn, DateTime datumEnde,
            int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage,
            int massnahmenStatus, int plausiStatus, int LfdNr);


        List<Lehrerkrankheitstag> FindByLehrerstammdatum(int lehrerId);
        Lehrerkrankheitstag Find(int id);
        List<Lehrerkrankheitstag> FindAll();
    }
}
