/*
 * Exposes the file version of the executing assembly as Version for an information view.
 */
using Obmelia.Ui.Common;
using Obmelia.Data;
using System.Diagnostics.CodeAnalysis;
using System;
using Obmelia.Business;
using System.Reflection;

namespace Obmelia.Ui.ViewModels
{
    [ExcludeFromCodeCoverage]
    public class InfoViewModel : ViewModel
    {
        #region Properties

        public string Version
        {
            get; set;
        }

        #endregion

        #region Constructors

        public InfoViewModel()        
        {

            // Reads FileVersion from the version resource of the assembly file at Location, once
            // in the constructor; the auto-property raises no change notification.
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            Version = fvi.FileVersion;
        }

        #endregion

    }
}
