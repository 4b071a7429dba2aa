/*
 * Starts the program by building the application model from the assembly version and command-line
 * arguments. It then layers a parent form model and a parent form UI model on that application
 * model and runs the main form. The application model's exit code becomes the process exit code.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Syrofen.Framework.Application;
using Syrofen.Framework.Windows.Forms.Application;
using Syrofen.Idaho.Application;
using Syrofen.LicensingFacade;
using WaterObjects.Net.EPSFireFlow.Application;
using WaterObjects.Net.EPSFireFlow.Forms;

namespace WaterObjects.Net.EPSFireFlow
{
	static class Program
	{
       	/// <summary>The main application module main entry point.</summary>
        [STAThread]
        static int Main( string[] args )
        {
            //APPLICATION MODEL
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault( false );

            // The licence platform type and the assembly version string are passed along with the
            // raw arguments.
            IdahoApplicationModel application = new IdahoApplicationModel( LicensePlatformType.PipeScheduling, Assembly.GetExecutingAssembly().GetName().Version.ToString(), args );

            //PARENT FORM MODEL
            EPSFireFlowParentFormModel epsFireFlowParentFormModel = new EPSFireFlowParentFormModel( application );

            //PARENT FORM UI MODEL
            IdahoParentFormUIModel idahoParentFormUIModel = new Syrofen.Idaho.Application.IdahoParentFormUIModel( epsFireFlowParentFormModel );
            idahoParentFormUIModel.InitializeOnStartUp();

            //FORM MODEL
            EPSFireFlowForm epsFireFlowForm = new EPSFireFlowForm( idahoParentFormUIModel );

            //START APPLICATION
            epsFireFlowForm.StartApplication( new ApplicationContextBase( ApplicationMode.Background, false ) );

			// This runs only after StartApplication returns, so the UI model is closed once the
			// form's run has ended.
			idahoParentFormUIModel.CloseParentFormUIModel();

            return application.ExitCode;
        }
    }
}
