/*
 * Entry point of a Windows Forms configuration tool. Main hooks exception handlers, parses
 * command-line switches and hands them to Start. Start loads settings and UI strings, then sends
 * control to one path: the backup/restore wizard, a command-line backup, restore or clone of the
 * configuration, the server setup wizard, or the licence wizard. Any exception on these paths is
 * caught and its HResult becomes the process exit code. The quiet switch suppresses dialogs, runs
 * setup without a window and installs a plain synchronization context in place of the Windows
 * Forms one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using Clt.Localization;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.CommandLine;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Localization;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Wizards.ActivationWizard;
using Garvanex.Wizards.BackupRestore;
using Garvanex.Wizards.Infrastructure;
using Garvanex.Wizards.Infrastructure.Tools;
using Garvanex.Wizards.Properties;
using Garvanex.Wizards.ServerSetupWizard;
using Ralsavel.Diagnostics;

namespace Garvanex
{
    [Localizable(false)]
    public class BootStrapper
    {
        /// <summary>
        /// Start calls this before any form is created. The two Application calls below must run
        /// before the first window exists. It sets the UI culture and then builds the
        /// case-insensitive string table that the wizards read from UiGlobals.Strings.
        /// </summary>
        public static void ConfigureUi()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var culture = CultureInfoConfiguration.GetPreferredCultureInfo();

            Trace.Write("Setting locale {0} ({1})", culture.LCID, culture.Name);
            // The culture is set on this thread before the OEM strings are read below, so those
            // ResourceManager lookups resolve against the preferred culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            NativeLocaleHelper.UpdateLocale();

            var table = Helpers.GetTable().ToDictionary(x => UiGlobals.Tag(x.Key), x => x.Value, StringComparer.OrdinalIgnoreCase);
            // The invariant resource set is read only to list the keys whose values are strings,
            // which drops images and other objects. Each value is then fetched again with
            // GetString, which uses the current UI culture set above. This gives localized OEM
            // text when a localized resource exists.
            var oemTable = Oem.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true).ToDictionary().Where(x => x.Value is string).ToDictionary(x => UiGlobals.Tag(x.Key), x => Oem.ResourceManager.GetString(x.Key), StringComparer.OrdinalIgnoreCase);
            // OEM entries go into the same table, so both sources share the key form produced by
            // UiGlobals.Tag and the case-insensitive comparer.
            table.AddFrom(oemTable);

            // Expansion runs on the fully merged table, before it is published to
            // UiGlobals.Strings.
            UiGlobals.ExpandStrings(table);

            UiGlobals.Strings = table;
            UiGlobals.DefaultDialogIcon = global::Garvanex.Wizards.Properties.Resources.wizards_256x256;
            UiGlobals.FormaterCollection = new Wizards.Infrastructure.Formatters();
            Trace.Write("Application has configured ui");
        }

        /// <summary>
        /// Registered in Main, so user settings changed during the session are saved when the
        /// application shuts down.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            global::Garvanex.Wizards.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Because Main sets CatchException mode, exceptions on the UI thread arrive here instead
        /// of ending the process. The exception is logged and shown in a dialog. Only an Abort
        /// answer exits; any other answer lets the message loop go on.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.Write(e.Exception);

            // Stays Cancel when the dialog itself throws. In that case Exit has already run in the
            // finally block, and the check below does not call it a second time.
            var result = DialogResult.Cancel;
            try
            {
                result = DialogUtils.ShowExceptionDialog(e.Exception);
            }
            catch
            {
                try
                {
                    MessageBox.Show("Fatal Windows Forms Error", "Fatal Windows Forms Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                }
                finally
                {
                    Application.Exit();
                }
            }

            if (result == DialogResult.Abort)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// The target file comes from /output, or else is built in the backup directory from a name
        /// format filled with the current time and the "lxb" extension. The method never overwrites
        /// an existing file. Argument errors are thrown and reach Start's handler, while failures
        /// inside BackupConfiguration become its HResult return value.
        /// </summary>
        private int Backup(IList<Argument<ArgumentType>> arguments)
        {
            var outputArgument = arguments.FirstOrDefault(x => x.Type == ArgumentType.Output);

            FileInfo configFile;
            if (outputArgument != null)
            {
                if (outputArgument.Value == null)
                {
                    // A /output switch with no value is an error; it does not fall back to the
                    // default location.
                    throw new InvalidOperationException(string.Format("{0} is not specified", ArgumentParser<ArgumentType>.GetCommandArgumentAttribute(ArgumentType.Output).ArgumentName));
                }

                configFile = new FileInfo(outputArgument.Value);
            }
            else
            {
                string backupDirectory = InformationHelper.GetBackupDirectory();
                string fileName = string.Format(Resources.Backup_file_name_format, DateTime.Now, "lxb");
                configFile = new FileInfo(Path.Combine(backupDirectory, fileName));
            }

            if (configFile.Exists)
            {
                throw new InvalidOperationException("Output file exists");
            }

            try
            {
                return ConfigurationFunctions.BackupConfiguration(configFile.FullName);
            }
            catch (Exception ex)
            {
                return ex.HResult;
            }
        }

        /// <summary>
        /// Both /input and /output are required. The input must exist and the output must not, so
        /// an existing clone is never overwritten. Only exceptions from CloneConfiguration are
        /// turned into an HResult here; validation errors propagate to Start.
        /// </summary>
        private int CloneBackup(IList<Argument<ArgumentType>> arguments)
        {
            var inputArgument = arguments.FirstOrDefault(x => x.Type == ArgumentType.Input);

            if (inputArgument == null || inputArgument.Value == null)
            {
                throw new InvalidOperationException(string.Format("{0} is not specified", ArgumentParser<ArgumentType>.GetCommandArgumentAttribute(ArgumentType.Input).ArgumentName));
            }

            var outputArgument = arguments.FirstOrDefault(x => x.Type == ArgumentType.Output);

            if (outputArgument == null || outputArgument.Value == null)
            {
                throw new InvalidOperationException(string.Format("{0} is not specified", ArgumentParser<ArgumentType>.GetCommandArgumentAttribute(ArgumentType.Output).ArgumentName));
            }

            var backupFile = new FileInfo(inputArgument.Value);
            var cloneBackupFile = new FileInfo(outputArgument.Value);

            if (!backupFile.Exists)
            {
                throw new InvalidOperationException("Input file does not exist");
            }

            if (cloneBackupFile.Exists)
            {
                throw new InvalidOperationException("Output file exists");
            }

            try
            {
                return ConfigurationFunctions.CloneConfiguration(backupFile.FullName, cloneBackupFile.FullName);
            }
            catch (Exception ex)
            {
                return ex.HResult;
            }
        }

        /// <summary>
        /// Only logs the exception. Handling this event does not stop the runtime from terminating
        /// the process after an unhandled exception on a non-UI thread.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Trace.Write("CurrentDomain_UnhandledException");
            Trace.Write((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Fires for every thrown exception, including ones caught later, such as those converted
        /// to HResult in Backup, so the trace also records handled failures.
        /// </summary>
        private static void FirstChanceHandler(object sender, FirstChanceExceptionEventArgs e)
        {
            Trace.Write(e.Exception);
        }

        /// <summary>
        /// Upgrade carries over the settings from an earlier install, once: on the first start of
        /// this version. If that fails, the settings are reset to their defaults so that startup
        /// can go on.
        /// </summary>
        private void InitializeSettings()
        {
            try
            {
                if (global::Garvanex.Wizards.Properties.Settings.Default.UpgradeRequired)
                {
                    global::Garvanex.Wizards.Properties.Settings.Default.Upgrade();
                    global::Garvanex.Wizards.Properties.Settings.Default.UpgradeRequired = false;
                    global::Garvanex.Wizards.Properties.Settings.Default.Save();
                }
            }
            catch (Exception)
            {
                global::Garvanex.Wizards.Properties.Settings.Default.Reset();
            }

            Trace.Write("Application has initialized settings");
        }

        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment. All handlers are attached before
        /// parsing, so even a failure in argument parsing is traced. The returned value is 0, a
        /// code from the chosen operation, or an exception's HResult.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            AppDomain.CurrentDomain.FirstChanceException += FirstChanceHandler;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;
            // Must be set before any window is created. Without it, UI-thread exceptions would
            // bypass Application_ThreadException.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ApplicationExit += Application_ApplicationExit;
            Trace.Write("Application is about to start");

            var result = 0;
            try
            {
                var parsedArguments = ParseArguments(args);
                var bootStrapper = new BootStrapper();
                result = bootStrapper.Start(parsedArguments);
            }
            catch (Exception ex)
            {
                // Parse errors land here before the UI is configured, so they are only traced and
                // returned as an exit code; no dialog is shown.
                result = ex.HResult;
            }

            Trace.Write(string.Format("Application exited with {0}", result));
            return result;
        }

        /// <summary>
        /// Logs the parse error message and rethrows with "throw", so the original stack trace is
        /// kept for Main.
        /// </summary>
        private static IList<Argument<ArgumentType>> ParseArguments(string[] args)
        {
            try
            {
                return ArgumentParser.ParseArguments(args);
            }
            catch (Exception ex)
            {
                Trace.Write(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Requires an existing /input file. The optional /services switch decides what happens to
        /// the two services after the restore and defaults to Start. The services are always
        /// stopped first, and the finally block runs even when RestoreConfiguration throws and its
        /// exception is turned into an HResult.
        /// </summary>
        private int Restore(IList<Argument<ArgumentType>> arguments)
        {
            var inputArgument = arguments.FirstOrDefault(x => x.Type == ArgumentType.Input);

            if (inputArgument == null || inputArgument.Value == null)
            {
                throw new InvalidOperationException(string.Format("{0} is not specified", ArgumentParser<ArgumentType>.GetCommandArgumentAttribute(ArgumentType.Input).ArgumentName));
            }

            var configFile = new FileInfo(inputArgument.Value);
            if (!configFile.Exists)
            {
                throw new InvalidOperationException("Input file does not exist");
            }

            var serviceOption = ServiceOption.Start;
            var servicesArgument = arguments.FirstOrDefault(x => x.Type == ArgumentType.Services);
            if (servicesArgument != null)
            {
                if (servicesArgument.Value == null)
                {
                    throw new InvalidOperationException(string.Concat(ArgumentParser<ArgumentType>.GetCommandArgumentAttribute
                        (ArgumentType.Services).ArgumentName, " is not specified"));
                }

                // Parsing ignores case, so "/services keep" gives Keep; Enum.TryParse also accepts
                // numeric text such as "2".
                if (!Enum.TryParse(servicesArgument.Value, true, out serviceOption))
                {
                    throw new InvalidOperationException(string.Concat(ArgumentParser<ArgumentType>.GetCommandArgumentAttribute
                        (ArgumentType.Services).ArgumentName, " cannot be parsed"));
                }
            }

            // The snapshot is taken before Stop, so that Keep can return each service to the state
            // it had before the restore.
            var state = ServiceState.Read(_services);

            try
            {
                ServiceState.Stop(_services);
                return ConfigurationFunctions.RestoreConfiguration(configFile.FullName);
            }
            catch (Exception ex)
            {
                return ex.HResult;
            }
            finally
            {
                // Stop has no case here, so with that option the services are left stopped after
                // the restore.
                switch (serviceOption)
                {
                    case ServiceOption.Start:
                        ServiceState.Start(_services);
                        break;
                    case ServiceOption.Keep:
                        ServiceState.Restore(state);
                        break;
                }
            }
        }

        /// <summary>
        /// Application.Run blocks until the dialog closes, and the method returns 0 whatever the
        /// wizard did.
        /// </summary>
        private int RunBackupRestoreWizard(IList<Argument<ArgumentType>> arguments)
        {
            Application.Run(new ViewDialog
                                {
                                    Control = new BackupRestoreDialogView
                                        {
                                            ViewModel = new BackupRestoreViewModel(),
                                        },
                                    ShowInTaskbar = true,
                                    StartPosition = FormStartPosition.CenterScreen
                                });
            return 0;
        }

        /// <summary>
        /// If a configuration database upgrade is needed it runs first, interactively unless /quiet
        /// is set. In quiet mode the view model is validated and applied directly. All services are
        /// stopped around ConfigureServer, and the finally block starts them again even when
        /// configuration fails. Otherwise the same view model is shown in the setup wizard.
        /// </summary>
        private void RunConfigurationWizard(IList<Argument<ArgumentType>> arguments)
        {
            var isQuiet = arguments.Any(x => x.Type == ArgumentType.Quiet);
            if (InformationHelper.IsUpgradeConfigurationDBRequired())
            {
                ServerManager.Upgrade(!isQuiet);
            }

            // SingleOrDefault throws when /port is given twice. int.Parse throws on a missing or
            // non-numeric value, for example "/port abc". Start's handler reports either error.
            var portArgument = arguments.SingleOrDefault(x => x.Type == ArgumentType.Port);
            var port = portArgument != null ? int.Parse(portArgument.Value) : (int?)null;

            var viewModel = new ServerSetupWizardViewModel();

            if (port != null)
                viewModel.Port = port.Value;

            if (arguments.Any(x => x.Type == ArgumentType.Reset))
            {
                viewModel.IsReset = true;
            }

            if (isQuiet)
            {
                if (!viewModel.Validate())
                {
                    throw new GarvanexException("Validation error");
                }

                try
                {
                    ServerHelpers.StopAllServices();
                    viewModel.ConfigureServer();
                }
                finally
                {
                    ServerHelpers.TryStartAllServices(true);
                }
            }
            else
            {
                Application.Run(new ViewDialog
                                    {
                                        Control = new ServerSetupWizardDialogView
                                            {
                                                ViewModel = viewModel,
                                            },
                                        ShowInTaskbar = true,
                                        StartPosition = FormStartPosition.CenterScreen
                                    });
            }
        }

        /// <summary>
        /// The quick-setup entry is shown only when the tool was started with no arguments, which
        /// is the path where Start runs setup and then licensing in sequence.
        /// </summary>
        private void RunManageLicenseWizard(IList<Argument<ArgumentType>> arguments)
        {
            Application.Run(new ViewDialog
                                {
                                    Control = new LicenseActivationWizardDialogView
                                        {
                                            ViewModel = new LicenseActivationWizardViewModel
                                                {
                                                    IsStartQuickSetupWizardVisible = arguments.Count == 0
                                                }
                                        },
                                    ShowInTaskbar = true,
                                    StartPosition = FormStartPosition.CenterScreen
                                });
        }

        /// <summary>
        /// Settings and UI strings are loaded before any path runs, including quiet ones. Switches
        /// are checked in a fixed order and the first match returns, so "/backup /restore" only
        /// backs up. Every exception is caught below and shown unless quiet, and its HResult is
        /// returned.
        /// </summary>
        private int Start(IList<Argument<ArgumentType>> arguments)
        {
            var isQuiet = arguments.Any(x => x.Type == ArgumentType.Quiet);

            InitializeSettings();
            ConfigureUi();

            SynchronizationContext.SetSynchronizationContext
                (isQuiet ? new SynchronizationContext() : new WindowsFormsSynchronizationContext());

            try
            {
                if (!ServerHelpers.GetIsInstalled())
                {
                    throw new GarvanexException("The product is not installed. Please reinstall the product.");
                }

                var productType = InformationHelper.GetServerProductType();

                // This check runs before the other switches, so "/managelicense /backup" on
                // another product type fails without backing up.
                if (arguments.Any(x => x.Type == ArgumentType.ManageLicense) && productType != ProductTypes.PtVigilS &&
                    productType != ProductTypes.PtVigilHd)
                {
                    throw new GarvanexException("Licence management is not available for the selected product.");
                }

                if (arguments.Any(x => x.Type == ArgumentType.BackupRestore))
                {
                    return RunBackupRestoreWizard(arguments);
                }

                if (arguments.Any(x => x.Type == ArgumentType.Backup))
                {
                    return Backup(arguments);
                }

                if (arguments.Any(x => x.Type == ArgumentType.Restore))
                {
                    return Restore(arguments);
                }

                if (arguments.Any(x => x.Type == ArgumentType.CloneBackup))
                {
                    return CloneBackup(arguments);
                }

                // The backup and restore paths have already returned here. This check therefore
                // blocks any remaining switch set, such as "/managelicense" or "/quiet" alone,
                // that is neither empty nor /configureserver while the server is unconfigured.
                if (!(arguments.Count == 0 || arguments.Any(x => x.Type == ArgumentType.ConfigureServer)) &&
                    !ServerHelpers.IsConfigured())
                {
                    throw new GarvanexException("The system is unable to run licence management utility because the server is not setup. Please run server setup first.");
                }

                if (arguments.Count == 0 || arguments.Any(x => x.Type == ArgumentType.ConfigureServer))
                {
                    RunConfigurationWizard(arguments);
                }

                // With no arguments on a PtVigilS or PtVigilHd product without a valid licence,
                // the setup wizard runs first and the licence wizard follows in the same process.
                if (arguments.Any(x => x.Type == ArgumentType.ManageLicense) ||
                    (arguments.Count == 0 &&
                    (productType == ProductTypes.PtVigilS || productType == ProductTypes.PtVigilHd) &&
                    !ServerHelpers.HasValidLicense()))
                {
                    // If setup was closed without configuring the server, the tool exits with 0
                    // rather than opening licensing.
                    if (!ServerHelpers.IsConfigured())
                    {
                        return 0;
                    }

                    RunManageLicenseWizard(arguments);
                }
            }
            catch (CSException ex)
            {
                // In quiet mode no dialog is shown; the caller sees only the returned HResult.
                if (!isQuiet)
                {
                    DialogUtils.ShowError(CSException.GetErrorMessage(ex.ErrorCode));
                }

                // The message comes from the exception's error code, not from ex.Message.
                return ex.HResult;
            }
            catch (Exception ex)
            {
                if (!isQuiet)
                {
                    DialogUtils.ShowError(ex.Message);
                }

                return ex.HResult;
            }

            return 0;
        }

        /// <summary>
        /// Shared, stateless-looking parser built from the CommandArgument attributes on
        /// ArgumentType; also used to name switches in error messages.
        /// </summary>
        private static readonly ArgumentParser<ArgumentType> ArgumentParser = new ArgumentParser<ArgumentType>();
        /// <summary>
        /// The two services that Restore stops, then starts or puts back into their previous state.
        /// </summary>
        private readonly string[] _services = {"VMSServer", "VMSWatchdog"};

        /// <summary>
        /// Each member maps to one switch through its CommandArgument attribute. HasValue marks the
        /// four switches that carry a value: port, input, output and services.
        /// </summary>
        private enum ArgumentType
        {
            [CommandArgument(Argument = "/configureserver")]
            ConfigureServer,
            [CommandArgument(Argument = "/managelicense")]
            ManageLicense,
            [CommandArgument(Argument = "/backuprestore")]
            BackupRestore,
            [CommandArgument(Argument = "/quiet")]
            Quiet,
            [CommandArgument(Argument = "/reset")]
            Reset,
            [CommandArgument(Argument = "/port", HasValue = true)]
            Port,
            [CommandArgument(Argument = "/restore")]
            Restore,
            [CommandArgument(Argument = "/clonebackup")]
            CloneBackup,
            [CommandArgument(Argument = "/input", HasValue = true)]
            Input,
            [CommandArgument(Argument = "/output", HasValue = true)]
            Output,
            [CommandArgument(Argument = "/backup")]
            Backup,
            [CommandArgument(Argument = "/services", HasValue = true)]
            Services
        }

        /// <summary>
        /// Chosen with /services and applied by Restore after the configuration has been restored.
        /// </summary>
        private enum ServiceOption
        {
            Stop,
            Start,
            Keep
        }
    }
}
