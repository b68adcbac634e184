/*
 * Runs a WPF installer window on top of the WiX Burn engine. It turns engine callbacks into
 * bindable status, progress and option properties, and turns user commands into engine Plan and
 * Apply calls. Control runs DetectBegin, then DetectComplete, then Plan, PlanComplete (which calls
 * Apply), the progress and error callbacks, and finally ApplyComplete, which sets the final status
 * and may launch the product, warn about a reboot or close the window. Most option setters write
 * straight through to Burn string variables, so those variables are the state shared with the
 * bundle. The cancel flag is set by a command and read by engine callbacks under a lock on the
 * instance.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InstallerUI.Bootstrapper;
using InstallerUI.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Windows.Threading;
using System.Runtime.InteropServices;

namespace InstallerUI.ViewModel
{
    /// <summary>
    /// MEF makes a new instance for each import because of NonShared. The imported
    /// interactionService field is filled only after the importing constructor returns, so the
    /// constructor captures lambdas that use it and never calls it directly.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class InstallerUIWindowViewModel
        : BindableBase
    {
        // This value is how often the slideshow images change (in ms).
        const int slideShowUpdateFrequency = 4000;
        /// <summary>
        /// The single live slideshow timer. StartSlideShow stops the previous one before it creates
        /// a replacement, so only one timer ticks at a time.
        /// </summary>
        DispatcherTimer slideshowTimer;
        /// <summary>
        /// Index of the picture UpdateSlideShowPicture shows next. It wraps to zero after the last
        /// picture and is reset to zero each time the slideshow starts.
        /// </summary>
        int idxSlide;

        
        /// <summary>
        /// Native library behind the two DllImport declarations below. If it cannot be loaded, the
        /// calls throw, DetectComplete catches the exception and keeps both CPU flags true, and no
        /// processor warning is shown.
        /// </summary>
        const string processorCheckerDllName = "install_scope_x86.dll";

        #region Bundle Variables
        /// <summary>
        /// These names must match the variables declared in the bundle. Setters below push "1"/"0"
        /// or text into them, and the bundle's conditions and packages read those values back.
        /// </summary>
        const string BurnBundleInstallDirectoryVariable = "InstallFolder";
        const string BurnBundle_RedistMSVCVariable = "Install_RedistMSVC";
        const string BurnBundle_RedistOtherComponentsCalculatorVariable = "Install_RedistOtherComponents_Calculator";
        const string BurnBundle_RedistRealDWG = "Install_RedistRealDWG";
        const string BurnBundle_DisableAutoUpdate = "Install_DisableAutoUpdate";
        const string BurnBundle_Install_Internet_Using_Facilities = "Install_Internet_Using_Facilities";
        const string BurnBundle_Install_LicenseSystem = "Install_LicenseSystem";
        const string BurnBundle_Install_ProductType = "Install_ProductType";
        const string BurnBundle_Install_ProductCulture = "Install_ProductCulture";
        /// <summary>
        /// The Windows Installer TRANSFORMS property. The culture setter writes
        /// ":&lt;culture&gt;.mst" here for any non-English culture, which refers to a transform
        /// embedded in the package, and writes an empty string for English.
        /// </summary>
        const string BurnBundle_Install_ProductCultureMST = "TRANSFORMS";
        const string BurnBundle_Install_PublishedCultures = "Install_PublishedCultures";
        const string BurnBundle_Install_ProductFullName = "Install_ProductFullName";
        const string BurnBundle_Install_ProductRegistryKey = "Install_ProductRegistryKey";
        const string BurnBundle_Install_ProductRegistryKeyName = "Install_ProductRegistryKeyName";
        const string BurnBundle_Install_ProductRegistryKeyProductCulture = "Install_ProductRegistryKeyProductCulture";
        const string BurnBundle_Install_ProductRegistryKeyProductLicSys = "Install_ProductRegistryKeyProductLicSys";
        const string BurnBundle_Install_ProductFemCenter = "Install_ProductFemCenter";

        /// <summary>
        /// Per-language keys for the release notes, new features guide and download page links. The
        /// commands look up the key for the current culture and open the URL held in that Burn
        /// variable, with the EN key as the fallback.
        /// </summary>
        const string BurnBundle_Install_ProductURLReleaseNotes = "Install_ProductURLReleaseNotes";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_EN = "Install_ProductURLNewFeaturesGuide_EN";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_HU = "Install_ProductURLNewFeaturesGuide_HU";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_PL = "Install_ProductURLNewFeaturesGuide_PL";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_FR = "Install_ProductURLNewFeaturesGuide_FR";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_NL = "Install_ProductURLNewFeaturesGuide_NL";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_FI = "Install_ProductURLNewFeaturesGuide_FI";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_DA = "Install_ProductURLNewFeaturesGuide_DA";
        const string BurnBundle_Install_ProductURLNewFeaturesGuide_DE = "Install_ProductURLNewFeaturesGuide_DE";
        const string BurnBundle_Install_ProductURLDownloadPages_EN = "Install_ProductURLDownloadPages_EN";
        const string BurnBundle_Install_ProductURLDownloadPages_HU = "Install_ProductURLDownloadPages_HU";
        const string BurnBundle_Install_ProductURLDownloadPages_PL = "Install_ProductURLDownloadPages_PL";
        const string BurnBundle_Install_ProductURLDownloadPages_FR = "Install_ProductURLDownloadPages_FR";
        const string BurnBundle_Install_ProductURLDownloadPages_NL = "Install_ProductURLDownloadPages_NL";
        const string BurnBundle_Install_ProductURLDownloadPages_FI = "Install_ProductURLDownloadPages_FI";
        const string BurnBundle_Install_ProductURLDownloadPages_DA = "Install_ProductURLDownloadPages_DA";
        const string BurnBundle_Install_ProductURLDownloadPages_DE = "Install_ProductURLDownloadPages_DE";
        /// <summary>
        /// Burn's own built-in variables: the layout target folder, the bundle version (read
        /// through VersionVariables) and the path of the bundle log file.
        /// </summary>
        const string BurnBundleLayoutDirectoryVariable = "WixBundleLayoutDirectory";
        const string BurnBundleVersionVariable = "WixBundleVersion";
        const string BurnBundleLogFile = "WixBundleLog";
        /// <summary>
        /// Fixed links opened directly by the hardware requirement and support commands, without
        /// going through a Burn variable.
        /// </summary>
        const string URLHardwareRequirement = "https://manual.vendor.example/25/dl_install/system_req/";
        const string URLSupport = "https://support.vendor.example/en/support/home";

        /// <summary>
        /// Canonical culture names. The culture setter maps any casing of a published culture onto
        /// one of these. Languages are then matched with exact ==, so this casing must equal
        /// CultureInfo.Name, for example "hu-HU".
        /// </summary>
        public const string langIdEn = "en-US";

        public const string langIdHu = "hu-HU";

        public const string langIdFr = "fr-FR";

        public const string langIdNl = "nl-NL";

        public const string langIdPl = "pl-PL";

        public const string langIdFi = "fi-FI";

        public const string langIdDa = "da-DK";

        public const string langIdDe = "de-DE";

        #endregion

        #region Constructor, destructor
        /// <summary>
        /// Only wires things up: it stores the engine objects, builds every command and subscribes
        /// every engine event. No engine work starts here. The flow begins when the engine raises
        /// DetectBegin.
        /// </summary>
        [ImportingConstructor]
        public InstallerUIWindowViewModel(BootstrapperApplication bootstrapper_, Engine engine)
        {
            bootstrapperBundleData = new BootstrapperBundleData();

            bootstrapper = bootstrapper_;
            this.engine = engine;

            // Install, Uninstall and Repair all need Installing to be false. The only assignment
            // to Installing in this class is ApplyBegin setting it to true, so once an apply has
            // begun these three stay disabled. Install also needs DetectedAbsent, while Uninstall
            // and Repair need DetectedPresent.
            this.InstallCommandValue = new DelegateCommand(
                () => this.Plan(LaunchAction.Install),
                () => !this.Installing && this.Status == InstallationStatus.DetectedAbsent
            );

            this.UninstallCommandValue = new DelegateCommand(
                () => this.Plan(LaunchAction.Uninstall),
                () => !this.Installing && this.Status == InstallationStatus.DetectedPresent
            );

            this.RepairCommandValue = new DelegateCommand(
                () => this.Plan(LaunchAction.Repair),
                () => !this.Installing && this.Status == InstallationStatus.DetectedPresent
            );

            // Try again clears the cancel flag first. Otherwise the new run's progress callbacks
            // would answer Cancel at once. It then replans the same PlannedAction. It is enabled
            // only after an apply has begun and the status is Failed.
            this.TryAgainCommandValue = new DelegateCommand(
                () =>
                {
                    this.IsCancelled = false;
                    this.Plan(this.PlannedAction);
                },
                () => this.Installing && this.Status == InstallationStatus.Failed
            );

            // Available only while Applying. The answer is stored under the same lock the engine
            // callbacks take. Cancellation reaches the engine on its next progress, MSI message,
            // cache or error callback, not at the moment of the click.
            this.CancelCommandValue = new DelegateCommand(
                () =>
                {
                    lock (this)
                    {
                        this.IsCancelled = (MessageBoxResult.Yes == MessageBox.Show(interactionService.GetMainWindow(), interactionService.GetResourceString("lang_id_msgStatus30"), "FEM-Design", MessageBoxButton.YesNo, MessageBoxImage.Hand));
                    }
                },
                () => this.Status == InstallationStatus.Applying
            );

            // Finish is offered in the end states: applied, newer version detected, failed after
            // an apply (through TryAgainEnabled), or waiting for reboot. Finish and Close both
            // exit through CloseUIAndExit. Close is disabled only while Applying.
            this.FinishCommandValue = new DelegateCommand(
                () => interactionService.CloseUIAndExit(),
                () => ((this.Status == InstallationStatus.Applied) || (this.Status == InstallationStatus.DetectedNewer) || TryAgainEnabled || (this.Status == InstallationStatus.WaitingForReboot))
            );

            this.CloseCommandValue = new DelegateCommand(
                () => interactionService.CloseUIAndExit(),
                () => !(this.Status == InstallationStatus.Applying)
            );

            this.LnkReleaseNotesCommandValue = new DelegateCommand(
                () => { this.LaunchUrlReleaseNotes(); }
            );

            // For the student product type, read in DetectBegin, a fixed message is shown instead
            // of a link. Otherwise the culture picks the URL key, for example hu-HU picks
            // Install_ProductURLDownloadPages_HU. en-US and any culture not listed keep the EN
            // key. The value of that Burn variable is what gets opened.
            this.LnkDownloadCenterCommandValue = new DelegateCommand(
                () =>
                {
                    if (this.Install_ProductType!= "fem_design_student_product")
                    {
                        string url_key = BurnBundle_Install_ProductURLDownloadPages_EN;
                        if (Install_ProductCulture.Equals(langIdHu, StringComparison.OrdinalIgnoreCase))
                        {
                            url_key = BurnBundle_Install_ProductURLDownloadPages_HU;
                        }
                        else
                        {
                            if (Install_ProductCulture.Equals(langIdPl, StringComparison.OrdinalIgnoreCase))
                            {
                                url_key = BurnBundle_Install_ProductURLDownloadPages_PL;
                            }
                            else
                            {
                                if (Install_ProductCulture.Equals(langIdFr, StringComparison.OrdinalIgnoreCase))
                                {
                                    url_key = BurnBundle_Install_ProductURLDownloadPages_FR;
                                }
                                else
                                {
                                    if (Install_ProductCulture.Equals(langIdNl, StringComparison.OrdinalIgnoreCase))
                                    {
                                        url_key = BurnBundle_Install_ProductURLDownloadPages_NL;
                                    }
                                    else
                                    {
                                        if (Install_ProductCulture.Equals(langIdFi, StringComparison.OrdinalIgnoreCase))
                                        {
                                            url_key = BurnBundle_Install_ProductURLDownloadPages_FI;
                                        }
                                        else
                                        {
                                            if (Install_ProductCulture.Equals(langIdDa, StringComparison.OrdinalIgnoreCase))
                                            {
                                                url_key = BurnBundle_Install_ProductURLDownloadPages_DA;
                                            }
                                            else
                                            {
                                                if (Install_ProductCulture.Equals(langIdDe, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    url_key = BurnBundle_Install_ProductURLDownloadPages_DE;
                                                }
                                            }

                                        }
                                    }
                                }
                            }

                        }
                        LaunchUrl(interactionService.GetBurnVariable(url_key));
                    }
                    else
                    {
                        MessageBox.Show("Download function is not available. To receive a newer version of the program, please apply for a new educational license at www.vendor.example", "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            );

            this.LnkSupportCommandValue = new DelegateCommand(
                () => { this.LaunchUrl(URLSupport); }
            );

            this.LnkHardwareRequirementCommandValue = new DelegateCommand(
                () => { this.LaunchUrl(URLHardwareRequirement); }

            );

            // Same culture-to-key mapping as the download page, without the product type check.
            // en-US and unlisted cultures open the EN guide.
            this.LnkNewFeaturesGuideCommandValue = new DelegateCommand(
                () =>
                {
                    string url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_EN;
                    if (Install_ProductCulture.Equals(langIdHu, StringComparison.OrdinalIgnoreCase))
                    {
                        url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_HU;
                    }
                    else
                    {
                        if (Install_ProductCulture.Equals(langIdPl, StringComparison.OrdinalIgnoreCase))
                        {
                            url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_PL;
                        }
                        else
                        {
                            if (Install_ProductCulture.Equals(langIdFr, StringComparison.OrdinalIgnoreCase))
                            {
                                url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_FR;
                            }
                            else
                            {
                                if (Install_ProductCulture.Equals(langIdNl, StringComparison.OrdinalIgnoreCase))
                                {
                                    url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_NL;
                                }
                                else
                                {
                                    if (Install_ProductCulture.Equals(langIdFi, StringComparison.OrdinalIgnoreCase))
                                    {
                                        url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_FI;
                                    }
                                    else
                                    {
                                        if (Install_ProductCulture.Equals(langIdDa  , StringComparison.OrdinalIgnoreCase))
                                        {
                                            url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_DA;
                                        }
                                        else
                                        {
                                            if (Install_ProductCulture.Equals(langIdDe, StringComparison.OrdinalIgnoreCase))
                                            {
                                                url_key = BurnBundle_Install_ProductURLNewFeaturesGuide_DE;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }

                    this.LaunchUrl(interactionService.GetBurnVariable(url_key));
                }
            );

            // Passes the bundle log file path to LaunchUrl, so the shell opens the log with
            // whatever program is associated with it. The view gates this through
            // LnkLogFileEnabled.
            this.LnkLogFileCommandValue = new DelegateCommand(
                () => { this.LaunchUrl(interactionService.GetBurnVariable(BurnBundleLogFile)); }
            );

            // The command argument is passed through but clickBrowseFolder ignores it.
            this.BtnBrowseFolderCommand = new DelegateCommand<System.EventArgs>(x => clickBrowseFolder(x));

            // Reads the product type here because the download page command depends on it. The
            // option defaults are then reset: when the product is already installed, every option
            // is off and the options panel is locked; otherwise every option is on. The license is
            // always FlexLM at this point. DetectComplete later overrides these values from Burn
            // variables and the command line.
            this.bootstrapper.DetectBegin += (d, ea) =>
            {
                string fullProductName = interactionService.GetBurnVariable(BurnBundle_Install_ProductFullName);
                Install_ProductType = interactionService.GetBurnVariable(BurnBundle_Install_ProductType);
                LogEvent("DetectBegin, product: " + fullProductName);
                LabelTitleMessageSet(0);

                if (ea.Installed)
                {
                    IsChecked_LaunchFD = false;
                    IsChecked_LaunchReleaseNotes = false;
                    IsChecked_RedistMSVC = false;
                    IsChecked_RedistRealDWG = false;
                    IsChecked_RedistOtherCalculator = false;
                    IsChecked_EnableAutoUpdate = false;
                    IsChecked_InstallInternet_Using_Facilities = false;
                    LicenseSystemType = LicenseSystemTypes.FlexLM;
                    IsEnabled_Options = false;
                    IsEnabled_SlideShow = false;
                }
                else
                {
                    IsChecked_LaunchFD = true;
                    IsChecked_LaunchReleaseNotes = true;
                    IsChecked_RedistMSVC = true;
                    IsChecked_RedistRealDWG = true;
                    IsChecked_RedistOtherCalculator = true;
                    IsChecked_EnableAutoUpdate = true;
                    IsChecked_InstallInternet_Using_Facilities = true;
                    LicenseSystemType = LicenseSystemTypes.FlexLM;
                    IsEnabled_Options = true;
                    IsEnabled_SlideShow = false;
                }

                // Set on the UI thread because the Status setter raises CanExecuteChanged on
                // commands bound to the view.
                interactionService.RunOnUIThread(() => { Status = ea.Installed ? InstallationStatus.DetectedPresent : InstallationStatus.DetectedAbsent; });

                // Reset so that a failure before any plan shows the generic failure text, which
                // getCurrentInstallationStatus chooses for LaunchAction.Unknown.
                this.PlannedAction = LaunchAction.Unknown;
            };
            
            // Downgrade only ever turns on. Once any related bundle reports a Downgrade operation,
            // it stays true for DetectComplete to act on.
            this.bootstrapper.DetectRelatedBundle += (d, ea) =>
            {
                this.LogEvent("DetectRelatedBundle");
                this.Downgrade = this.Downgrade || (ea.Operation == RelatedOperation.Downgrade);
                interactionService.RunOnUIThread(() => { this.Downgrade = this.Downgrade || (ea.Operation == RelatedOperation.Downgrade);  });
            };
            
            this.bootstrapper.DetectComplete += (object s, DetectCompleteEventArgs ea) => {
                this.LogEvent("DetectComplete");
                DetectComplete(s, ea);
            };

            // Only when the engine defines MbaNetfxPackageId and the package id equals it exactly
            // (ordinal comparison), the requested state becomes None, so this plan leaves that
            // package alone. Every other package keeps the state the engine proposed.
            this.bootstrapper.PlanPackageBegin += (s, ea) =>
            {
                if (engine.StringVariables.Contains("MbaNetfxPackageId") && ea.PackageId.Equals(engine.StringVariables["MbaNetfxPackageId"], StringComparison.Ordinal))
                {
                    LogEvent("FOUND: MbaNetfxPackageId == ea.PackageId " );
                    ea.State = RequestState.None;
                }
            };
            

            // On success, the status from before the apply is saved in PreApplyState, the status
            // moves to Applying and Apply is started with the main window as parent. On failure,
            // Failed is set and Apply is never called.
            this.bootstrapper.PlanComplete += (object s, PlanCompleteEventArgs ea) =>
            {
                this.LogEvent("PlanComplete");
                if (Hresult.Succeeded(ea.Status))
                {
                   // PreApplyState is what the Error handler restores when the engine reports a
                   // cancellation during Applying. ApplyComplete compares against it to tell that
                   // case apart.
                   interactionService.RunOnUIThread(() => { this.PreApplyState = this.Status; this.Status = InstallationStatus.Applying;});
                    
                    engine.Apply(interactionService.GetMainWindowHandle());
                }
                else
                {
                    interactionService.RunOnUIThread(() => { this.Status = InstallationStatus.Failed; });
                }
            };
            // Setting Installing disables Install, Uninstall and Repair from here on and makes
            // TryAgain possible if the apply fails. The slideshow is shown only when the planned
            // action is Install.
            this.bootstrapper.ApplyBegin += (d, ea) => {
                this.LogEvent("ApplyBegin");
                interactionService.RunOnUIThread(() => { 
                    this.Installing = true; 
                    this.IsEnabled_Options = false; 
                    this.IsEnabled_SlideShow = PlannedAction == LaunchAction.Install; 
                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus33"); 
                });
            };

            this.bootstrapper.ExecutePackageBegin += (d, ea) => {
                string packageName;
                this.LogEvent("ExecutePackageBegin");
                try
                {
                    // Looks up the display name in the bundle data. If the lookup throws, the
                    // package id is shown instead. If no package matches, the result is null and
                    // only the status prefix is shown.
                    packageName = this.bootstrapperBundleData.Data.Packages.Where(p => p.Id == ea.PackageId).FirstOrDefault()?.DisplayName;
                    LogEvent("packageName: " + packageName);
                }   
                catch
                {
                    LogEvent("packageName not found");
                    packageName = ea.PackageId;
                }

                
                // This value is only logged. The text shown on screen uses the package name alone.
                string fullProductName;
                try
                {
                    fullProductName = interactionService.GetBurnVariable(BurnBundle_Install_ProductFullName);
                    LogEvent("fullProductName: " + fullProductName);
                }
                catch
                {
                    LogEvent("fullProductName not found");
                    fullProductName = "";
                }

                interactionService.RunOnUIThread(() => { this.CurrentPackage = string.Format("{0} {1}", interactionService.GetResourceString("lang_id_msgStatus34"), packageName); });
            };

            
            this.bootstrapper.ExecutePackageComplete += (d, ea) => {
                this.LogEvent("ExecutePackageComplete");
                // Clears the package line between packages, so a stale name is not left on screen
                // after a package finishes.
                interactionService.RunOnUIThread(() => { this.CurrentPackage = String.Empty; });
            };

            // The engine's answer on every execute progress tick is Cancel once the flag is set
            // and Ok otherwise. LocalProgress is the current package's percentage and
            // GlobalProgress the overall one. In embedded display mode the progress is also
            // forwarded to the parent through SendEmbeddedProgress.
            this.bootstrapper.ExecuteProgress += (d, ea) => {
                this.LogEvent("ExecuteProgress");
                if (this.IsCancelled)
                    ea.Result = Result.Cancel;
                else
                    ea.Result = Result.Ok;
                interactionService.RunOnUIThread(() => {
                    this.LocalProgress = ea.ProgressPercentage;
                    this.GlobalProgress = ea.OverallPercentage;
                });
                if (this.bootstrapper.Command.Display == Display.Embedded)
                {
                    engine.SendEmbeddedProgress(ea.ProgressPercentage, this.GlobalProgress);
                }
            };

            // MSI messages, overall progress and cache or download progress all answer Cancel
            // under the lock, so cancellation also takes effect during MSI execution and payload
            // acquisition.
            this.bootstrapper.ExecuteMsiMessage += (d, ea) => {
                lock (this)
                {
                    ea.Result = this.IsCancelled ? Result.Cancel : Result.Ok;
                }
            };

            this.bootstrapper.Progress += (d, ea) => {
                lock (this)
                {
                    ea.Result = this.IsCancelled ? Result.Cancel : Result.Ok;
                }
            };

            this.bootstrapper.CacheAcquireProgress += (d, ea) => {
                lock (this)
                {
                    ea.Result = this.IsCancelled ? Result.Cancel : Result.Ok;
                }
            };
            
            // Once the user has cancelled, every error is answered Cancel and no dialog appears.
            // An E_CANCELLED error during Applying without the flag restores the pre-apply status.
            // That makes ApplyComplete's status comparison fail, so its result handling is skipped
            // and the window returns to the detected state.
            this.bootstrapper.Error += (d, ea) => {
                lock (this)
                {
                    if (!this.IsCancelled)
                    {
                        if (InstallationStatus.Applying == this.Status && Hresult.E_CANCELLED == ea.ErrorCode)
                        {
                            this.Status = this.PreApplyState;
                        }
                        else
                        {
                            // The title shows the localized prefix plus the engine's message and
                            // is logged. A dialog appears only in Full display; otherwise only the
                            // title and the log change.
                            var errorMessage = interactionService.GetResourceString("lang_id_LabelTitle2") + " " + ea.ErrorMessage;
                            LabelTitle = errorMessage;
                            LogEvent(errorMessage);

                            if (Display.Full == this.bootstrapper.Command.Display)
                            {
                                MessageBoxButton msgbox;

                                // Server or proxy authentication errors are answered TryAgain at
                                // once, with no dialog.
                                if (ErrorType.HttpServerAuthentication == ea.ErrorType || ErrorType.HttpProxyAuthentication == ea.ErrorType)
                                {
                                    ea.Result = Result.TryAgain;
                                }
                                else
                                {
                                    // The low four bits of UIHint choose the buttons: 0, 1, 3 and
                                    // 4 map to OK, OKCancel, YesNoCancel and YesNo, and any other
                                    // value keeps OK.
                                    msgbox = MessageBoxButton.OK;
                                    switch (ea.UIHint & 0xF)
                                    {
                                        case 0x0:
                                            msgbox = MessageBoxButton.OK;
                                            break;
                                        case 0x1:
                                            msgbox = MessageBoxButton.OKCancel;
                                            break;
                                        case 0x3:
                                            msgbox = MessageBoxButton.YesNoCancel;
                                            break;
                                        case 0x4:
                                            msgbox = MessageBoxButton.YesNo;
                                            break;
                                    }


                                    MessageBoxResult result=MessageBoxResult.None;
                                    interactionService.RunOnUIThread(() => { result = MessageBox.Show(interactionService.GetMainWindow(), errorMessage, "FEM-Design error", msgbox, MessageBoxImage.Hand); });

                                    // The user's answer is passed back only when the masked hint
                                    // equals the number of the chosen button enum. For example,
                                    // hint 0x4 gives YesNo (4), the values match and the answer is
                                    // cast to Result. Hint 0x2 keeps OK (0), the values differ and
                                    // the result is left unchanged.
                                    if ((ea.UIHint & 0xF) == (int)msgbox)
                                    {
                                        ea.Result = (Result)result;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ea.Result = Result.Cancel;
                        this.LogEvent("##USER CANCELLED!");
                    }
                }
            };

            // The raw HRESULT is stored so that the failure text can pick a special message for
            // one specific code. The result handling below runs only when the Error handler has
            // not reset Status to PreApplyState.
            this.bootstrapper.ApplyComplete += (d, ea) => {
                this.LogEvent("ApplyComplete");

                interactionService.RunOnUIThread(() => { this.ApplyStatusCode = ea.Status; });

                

                if (this.Status != this.PreApplyState)
                {
                    // The outcome is computed once. It is written to the backing field at once, so
                    // the launch and close checks below on this thread see it whatever moment the
                    // UI-thread lambda runs.
                    InstallationStatus status_ = Hresult.Succeeded(ea.Status) ? InstallationStatus.Applied : InstallationStatus.Failed;
                    this.StatusValue = status_; // REMOVING RAISE PROPERTY CHANGE FOR APP SILENCE CLOSE
                    bool needRestart_ = (ea.Restart != ApplyRestart.None);

                    interactionService.RunOnUIThread(() =>
                    {
                        this.Status = status_;

                        // The completion text depends on the planned action. Actions not listed,
                        // such as Unknown, leave the package line as it was. Progress is forced to
                        // 100 whatever the last tick reported.
                        if (this.Status == InstallationStatus.Applied)
                        {
                            switch (this.PlannedAction)
                            {
                                case LaunchAction.Layout:
                                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus38");
                                    break;
                                case LaunchAction.Install:
                                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus39");
                                    break;
                                case LaunchAction.Repair:
                                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus40");
                                    break;
                                case LaunchAction.Uninstall:
                                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus41");
                                    break;
                                case LaunchAction.UpdateReplace:
                                case LaunchAction.UpdateReplaceEmbedded:
                                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus42");
                                    break;
                                case LaunchAction.Modify:
                                    this.CurrentPackage = interactionService.GetResourceString("lang_id_msgStatus43");
                                    break;

                            }
                            this.GlobalProgress = 100;
                        }

                    });


                    // When a restart is required, the backing field becomes WaitingForReboot, so
                    // the launch check below fails. The product and release notes therefore never
                    // open when a reboot is pending. The message box is queued from the UI-thread
                    // lambda that sets the status.
                    if (needRestart_)
                    {
                        this.LogEvent("## RESTART NEED! TO CONTINUE RESTART THE COMPUTER!");

                        this.StatusValue = InstallationStatus.WaitingForReboot; // REMOVING RAISE PROPERTY CHANGE FOR APP SILENCE CLOSE
                        string message_ = interactionService.GetResourceString("lang_id_msgStatus31");

                        interactionService.RunOnUIThread(() =>
                        {
                            this.Status = InstallationStatus.WaitingForReboot;
                            interactionService.RunOnUIThread(() =>
                            {
                                MessageBox.Show(interactionService.GetMainWindow(), message_, "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Hand);
                            });
                        });
                    }

                    // Reads the backing fields of the two checkboxes directly. Both launches
                    // happen only after an interactive, successful Install that still holds the
                    // Applied status.
                    if (Display.Full == this.bootstrapper.Command.Display && this.PlannedAction == LaunchAction.Install && Hresult.Succeeded(ea.Status) && this.StatusValue == InstallationStatus.Applied)
                    {
                        if (this.IsChecked_LaunchFDValue)
                        {
                            LaunchFEMCenter();
                        }

                        if (this.IsChecked_LaunchReleaseNotesValue)
                        {
                            LaunchUrlReleaseNotes();
                        }
                    }

                    // Passive display closes the window unless a restart is needed, in which case
                    // the window stays open. Every other non-Full mode shuts the dispatcher down.
                    // In Full display only a successful UpdateReplace closes by itself.
                    if (Display.Full != this.bootstrapper.Command.Display)
                    {
                        if (Display.Passive == this.bootstrapper.Command.Display)
                        {
                            if(needRestart_)
                            { 
                                engine.Log(LogLevel.Standard, "## RESTART NEED! TO CONTINUE RESTART THE COMPUTER! SKIPPED: (Automatically closing the window for non-interactive install)");
                            }
                            else
                            {
                                this.LogEvent("Automatically closing the window for non-interactive install");
                                interactionService.CloseUIAndExit();
                            }
                        }
                        else
                        {
                            interactionService.GetMainWindow().Dispatcher.InvokeShutdown();
                        }
                    }
                    else
                    {
                        if (Hresult.Succeeded(ea.Status) && LaunchAction.UpdateReplace == PlannedAction)
                        {
                            this.LogEvent("Automatically closing the window since update successful.");
                            interactionService.CloseUIAndExit();
                        }
                    }
                }

                // Runs even when the result handling was skipped. Dispatcher.Invoke waits for the
                // UI thread, so command states are queried again before this handler returns.
                interactionService.GetMainWindow().Dispatcher.Invoke(new Action(() => {
                    // Required so the infrastructure synchronizes commands to run again
                    CommandManager.InvalidateRequerySuggested();
                }));
            };

            SetupEventHandlersForLogging();
        }


        /// <summary>
        /// Raised from the SelectedLanguage setter on the UI thread, with Application.Current as
        /// sender, unless the product is detected as present.
        /// </summary>
        public static event EventHandler LanguageChanged;

       
        #endregion

        /// <summary>
        /// Native queries for processor features, marshalled as Win32 BOOL. DetectComplete calls
        /// them only in Full display and only warns; it never blocks the install.
        /// </summary>
        [DllImport(processorCheckerDllName, CallingConvention = CallingConvention.StdCall)]
        static extern bool CpuFeatureAVX_IsSupported();
        [DllImport(processorCheckerDllName, CallingConvention = CallingConvention.StdCall)]
        static extern bool CpuFeatureAVX2_IsSupported();

        #region Setup Events for Bootstrapper UI
        /// <summary>
        /// Adds a handler to each engine event that logs the event name at Verbose level, usually
        /// with the event arguments serialized to JSON. These handlers only log and set no results.
        /// Error, ExecuteMsiMessage, PlanPackageBegin and Progress also have working handlers from
        /// the constructor.
        /// </summary>
        private void SetupEventHandlersForLogging()
        {
            this.bootstrapper.Startup += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##Startup");
            };

            this.bootstrapper.Shutdown += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##Shutdown");
            };

            this.bootstrapper.SystemShutdown += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##SystemShutdown", ea);
            };

            this.bootstrapper.DetectCompatiblePackage += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectCompatiblePackage", ea);
            };

            this.bootstrapper.DetectForwardCompatibleBundle += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectForwardCompatibleBundle", ea);
            };

            this.bootstrapper.DetectMsiFeature += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectMsiFeature", ea);
            };

            this.bootstrapper.DetectPackageBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectPackageBegin", ea);
            };

            this.bootstrapper.DetectPackageComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectPackageComplete", ea);
            };

            this.bootstrapper.DetectPriorBundle += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectPriorBundle", ea);
            };

            this.bootstrapper.DetectRelatedMsiPackage += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectRelatedMsiPackage", ea);
            };

            this.bootstrapper.DetectTargetMsiPackage += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectTargetMsiPackage", ea);
            };

            this.bootstrapper.DetectUpdate += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectUpdate", ea);
            };

            this.bootstrapper.DetectUpdateBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectUpdateBegin", ea);
            };

            this.bootstrapper.DetectUpdateComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##DetectUpdateComplete", ea);
            };

            this.bootstrapper.Elevate += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##Elevate", ea);
            };

            this.bootstrapper.Error += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##Error", ea);
            };

            this.bootstrapper.ExecuteBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##ExecuteBegin", ea);
            };

            this.bootstrapper.ExecuteComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##ExecuteComplete", ea);
            };

            this.bootstrapper.ExecuteFilesInUse += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##ExecuteFilesInUse", ea);
            };

            this.bootstrapper.ExecuteMsiMessage += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##ExecuteMsiMessage", ea);
            };

            this.bootstrapper.ExecutePatchTarget += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##ExecutePatchTarget", ea);
            };

            this.bootstrapper.LaunchApprovedExeBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##LaunchApprovedExeBegin");
            };

            this.bootstrapper.LaunchApprovedExeComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##LaunchApprovedExeComplete", ea);
            };

            this.bootstrapper.PlanBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##PlanBegin", ea);
            };

            this.bootstrapper.PlanCompatiblePackage += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##PlanCompatiblePackage", ea);
            };

            this.bootstrapper.PlanMsiFeature += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##PlanMsiFeature", ea);
            };

            this.bootstrapper.PlanPackageBegin += (_, ea) =>
            {
                LogEvent("##HANDLER->>##PlanPackageBegin", ea);
            };

            this.bootstrapper.PlanPackageComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##PlanPackageComplete", ea);
            };

            this.bootstrapper.PlanRelatedBundle += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##PlanRelatedBundle", ea);
            };

            this.bootstrapper.PlanTargetMsiPackage += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##PlanTargetMsiPackage", ea);
            };

            this.bootstrapper.Progress += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##Progress", ea);
            };

            this.bootstrapper.RegisterBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##RegisterBegin");
            };

            this.bootstrapper.RegisterComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##RegisterComplete", ea);
            };

            this.bootstrapper.ResolveSource += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##ResolveSource", ea);
            };

            this.bootstrapper.RestartRequired += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##RestartRequired", ea);
            };

            this.bootstrapper.UnregisterBegin += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##UnregisterBegin", ea);
            };

            this.bootstrapper.UnregisterComplete += (_, ea) =>
            {
                this.LogEvent("##HANDLER->>##UnregisterComplete", ea);
            };
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The chosen folder goes through the TextBoxFolderPath setter, which also updates the
        /// InstallFolder variable. Cancelling the dialog keeps the old path. The MessageBoxResult
        /// returned is always OK and the command does not use it.
        /// </summary>
        private MessageBoxResult clickBrowseFolder(System.EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog()
            {
                ShowNewFolderButton = false
            };
            
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.TextBoxFolderPath = dialog.SelectedPath;
            }

            return MessageBoxResult.OK;
        }

        /// <summary>
        /// Settles the install settings after detection. Order matters: the folder and the Burn
        /// culture are read first, the command line then overrides them, the registry fills in a
        /// culture still missing, the license and language list follow, and only then is the next
        /// step chosen: auto-plan, layout, downgrade handling, CPU check or failure.
        /// </summary>
        private void DetectComplete(object s, DetectCompleteEventArgs ea)
        {
            // Read before ParseCommandLine so that an INSTALLDIR argument can replace the bundle's
            // default folder.
            this.TextBoxFolderPath = interactionService.GetBurnVariable(BurnBundleInstallDirectoryVariable);

            string culture = interactionService.GetBurnVariable(BurnBundle_Install_ProductCulture);
            if (culture.Length > 0)
            {
                this.Install_ProductCulture = culture;
            }

            // The Burn value is also the default for the command-line result. ParseCommandLine
            // replaces it only when the Burn value is empty.
            string licenseSystemStringFromKey = interactionService.GetBurnVariable(BurnBundle_Install_LicenseSystem);

            string licenseSystemStringFromCommandLine = licenseSystemStringFromKey;

            ParseCommandLine(culture, licenseSystemStringFromKey, ref licenseSystemStringFromCommandLine);

            
            // The culture setter never stores an empty string, so this registry fallback runs only
            // when neither the Burn variable nor the command line set a culture. For example, a
            // stored "pl-PL" under HKCU is used; an empty or missing value gives en-US.
            if(String.IsNullOrEmpty(Install_ProductCulture))
            { 
                string productRegistryKey = interactionService.GetBurnVariable(BurnBundle_Install_ProductRegistryKey);
                string productRegistryKeyProductCulture = interactionService.GetBurnVariable(BurnBundle_Install_ProductRegistryKeyProductCulture);
                string installCulture = ReadRegistry(RegistryHive.CurrentUser,
                productRegistryKey,
                productRegistryKeyProductCulture);

                if (installCulture.Length > 0)
                {
                    Install_ProductCulture = installCulture;
                }
                else
                {
                    Install_ProductCulture = langIdEn;
                }
            }

            // Only the exact string "1" selects Nortaro. Empty, "0" or anything else gives
            // FlexLM.
            if (Option2Bool(licenseSystemStringFromCommandLine))
            {
                LicenseSystemType = LicenseSystemTypes.Nortaro;
            }
            else
            {
                LicenseSystemType = LicenseSystemTypes.FlexLM;
            }
            


            // Under Nortaro the internet option is stored as true in both the field and the Burn
            // variable, to match what its getter reports.
            if (LicenseSystemType == LicenseSystemTypes.Nortaro) 
            {
                IsChecked_InstallInternet_Using_Facilities = true;
            }

            
            // English always comes first. The other published cultures follow in a fixed order
            // (French, Hungarian, Dutch, Polish, Danish, Finnish, German), whatever their order in
            // the published list.
            interactionService.RunOnUIThread(() =>
            {
                this.Languages = new ObservableCollection<Language> {
                    new Language { Id = new CultureInfo(langIdEn), Name = "English" },
                };

                if (IsCulturePublished(langIdFr))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdFr), Name = "Français" });
                }

                if (IsCulturePublished(langIdHu))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdHu), Name = "Magyar" });
                }

                if (IsCulturePublished(langIdNl))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdNl), Name = "Nederlands" });
                }

                if (IsCulturePublished(langIdPl))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdPl), Name = "Polski" });
                }

                if (IsCulturePublished(langIdDa))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdDa), Name = "Dansk" });
                }

                if (IsCulturePublished(langIdFi))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdFi), Name = "Suomi" });
                }

                if (IsCulturePublished(langIdDe))
                {
                    this.Languages.Add(new Language { Id = new CultureInfo(langIdDe), Name = "Deutsch" });
                }

                // A culture taken from the registry or command line that is not published falls
                // back to English, so a matching list entry exists unless en-US is missing from
                // the published list.
                if (!IsCulturePublished(Install_ProductCulture))
                {
                    Install_ProductCulture = langIdEn;
                }


                // Setting SelectedLanguage runs its setter: it switches the UI language, writes
                // the culture again, may raise LanguageChanged and refreshes the status and title
                // texts.
                foreach (Language language in this.Languages)
                {
                    if (language.Id.Name == Install_ProductCulture)
                    {
                        SelectedLanguage = language;
                    }
                }
            });

            
            // A resume after reboot only changes the title. ResumeType.RebootPending also shows a
            // message in Full and Passive display and puts the window in WaitingForReboot.
            if (this.bootstrapper.Command.Resume == ResumeType.Reboot)
            {
                LogEvent("## COMPUTER RESTARTED, CONTINUING THE INSTALL!");
                LabelTitleMessageSet(1);
            }
            else if (this.bootstrapper.Command.Resume == ResumeType.RebootPending)
            {
                LogEvent("## RESTART NEED! TO CONTINUE RESTART THE COMPUTER!");
                var s_ = LabelTitleMessageSet(2);
                LogEvent(s_);

                if (Display.Full == bootstrapper.Command.Display || Display.Passive == bootstrapper.Command.Display)
                {
                    interactionService.RunOnUIThread(() =>
                    {
                        var title_ = LabelTitleMessageSet(2);
                        Status = InstallationStatus.WaitingForReboot;
                        MessageBox.Show(interactionService.GetMainWindow(), title_, "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Hand);
                    });
                }
            }

            
            // An Uninstall action on the command line is planned at once in every display mode,
            // before the detection result or downgrade is checked.
            if (LaunchAction.Uninstall == bootstrapper.Command.Action)
            {
                this.LogEvent("##DetectComplete##--> Invoking automatic plan for uninstall");
                this.Plan(LaunchAction.Uninstall);
            }
            else
            {
                if (Hresult.Succeeded(ea.Status))
                {
                    // In Full display, a detected downgrade leaves the window on DetectedNewer
                    // with the options locked and Finish enabled. In other modes the window closes
                    // and the method returns, so nothing is planned.
                    if (this.Downgrade)
                    {
                        this.LogEvent("##DetectComplete##--> Downgrade");
                        interactionService.RunOnUIThread(() =>
                        {
                            this.Status = InstallationStatus.DetectedNewer;
                            this.IsEnabled_Options = false;
                        });
                        string message_ = interactionService.GetResourceString("lang_id_msgStatus32") + " " + Version?.ToString();
                        this.LogEvent(message_);
                        if (Display.Full == bootstrapper.Command.Display)
                        {
                            interactionService.RunOnUIThread(() =>
                            {
                                string message_1 = interactionService.GetResourceString("lang_id_msgStatus32") + " " + Version?.ToString();
                                MessageBox.Show(interactionService.GetMainWindow(), message_1, "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Hand);
                            });
                        }
                        else
                        {
                            this.LogEvent("Automatically closing the window for non-interactive install");
                            if (Display.Passive == bootstrapper.Command.Display)
                            {
                                interactionService.CloseUIAndExit();
                            }
                            else
                            {
                                interactionService.GetMainWindow().Dispatcher.InvokeShutdown();
                            }
                            return;
                        }

                    }

                    // Layout skips the processor check and picks its folder through PlanLayout.
                    if (LaunchAction.Layout == this.bootstrapper.Command.Action)
                    {
                        this.PlanLayout();
                    }
                    else
                    {
                        if (Display.Full == bootstrapper.Command.Display)
                        {

                            this.LogEvent("##DetectComplete##--> Processor condition checking");

                            // Both flags start true, so a failed native call counts as supported
                            // and shows no warning.
                            bool HW_AVX = true, HW_AVX2 = true;

                            try
                            {
                                HW_AVX = CpuFeatureAVX_IsSupported();
                                HW_AVX2 = CpuFeatureAVX2_IsSupported();
                                this.LogEvent("##DetectComplete##--> Success: HW_AVX: " + HW_AVX.ToString() + " HW_AVX2: " + HW_AVX2.ToString());
                            }
                            catch (Exception ex_)
                            {
                                this.LogEvent("##DetectComplete##--> ERROR: Processor condition checking: " + ex_.ToString());
                            }

                            // Warnings appear only for a fresh install (DetectedAbsent). A missing
                            // AVX always gives the msgStatus35 text. A missing AVX2 gives
                            // msgStatus35 for bundle major version 23 or above, msgStatus36 for
                            // 22, and nothing below 22.
                            interactionService.RunOnUIThread(() =>
                            {
                                if (Status == InstallationStatus.DetectedAbsent)
                                {
                                    if (!HW_AVX)
                                    {
                                        var msg_ = interactionService.GetResourceString("lang_id_msgStatus35") + " " + "AVX";
                                        MessageBox.Show(interactionService.GetMainWindow(), msg_, "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    }

                                    if (!HW_AVX2)
                                    {
                                        if (Version.Major >= 23)
                                        {
                                            var msg_ = interactionService.GetResourceString("lang_id_msgStatus35") + " " + "AVX2";
                                            MessageBox.Show(interactionService.GetMainWindow(), msg_, "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        }else if (Version.Major >= 22)
                                        {
                                            var msg_ = interactionService.GetResourceString("lang_id_msgStatus36") + " " + "AVX2";
                                            MessageBox.Show(interactionService.GetMainWindow(), msg_, "FEM-Design", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        }    
                                        
                                    }

                                }
                            });


                            this.LogEvent("##DetectComplete##--> END OF *** Processor condition checking");
                        }
                        else
                        {
                            // Outside Full display no user input is expected, so the command-line
                            // action is planned straight away. In Full display the method ends and
                            // waits for the user.
                            this.LogEvent("##DetectComplete##--> Invoking automatic plan for non-interactive mode.");
                            this.Plan(this.bootstrapper.Command.Action);
                        }
                    }
                }
                else
                {
                    // A failed detection sets Failed. With PlannedAction still Unknown, the
                    // generic failure text is shown.
                    interactionService.RunOnUIThread(() => { this.Status = InstallationStatus.Failed; });
                }
            }

        }

        /// <summary>
        /// Every message goes to the engine log at Verbose level with a "##LOGEVENT:" prefix. When
        /// arguments are given, they are appended as JSON in parentheses.
        /// </summary>
        private void LogEvent(string eventName, EventArgs arguments = null)
        {
            engine.Log(LogLevel.Verbose, (null == arguments) ? String.Format("##LOGEVENT: {0}", eventName): String.Format("##LOGEVENT: {0} ({1})", eventName, JsonConvert.SerializeObject(arguments)));
        }



        /// <summary>
        /// Each argument is matched on a case-insensitive NAME= prefix, and later arguments
        /// override earlier ones. Boolean options go through Option2Bool, so only "1" means true:
        /// "true" or "yes" turn the option off. Every setter also updates its Burn variable.
        /// </summary>
        private void ParseCommandLine(string InstallProductCultureFromRegistrySearch, string InstallLicenseSystemFromRegistrySearch, ref string Install_LicenseSystem)
        {

            // Retrieve any command line args
            var commandLineArgs = this.bootstrapper.Command.GetCommandLineArgs();

            // Check for any relevant arguments
            for (int i = 0; i < commandLineArgs.Length; i++)
            {

                if (commandLineArgs[i].StartsWith("INSTALLDIR=", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Splitting on the first '=' only keeps any later '=' inside the value.
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    // Path.Combine keeps a rooted value as it is and puts a relative one under the
                    // current directory. For example, "INSTALLDIR=C:\Apps" gives C:\Apps, while
                    // "INSTALLDIR=sub" gives <current directory>\sub.
                    this.TextBoxFolderPath = Path.Combine(Environment.CurrentDirectory, tokens[1]);
                }
                else if (commandLineArgs[i].StartsWith("INSTALLREALDWG=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    this.IsChecked_RedistRealDWG = Option2Bool(tokens[1]);
                }
                else if (commandLineArgs[i].StartsWith("INSTALLVCREDIST=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    this.IsChecked_RedistMSVC = Option2Bool(tokens[1]);
                }
                else if (commandLineArgs[i].StartsWith("DISABLEAUTOUPDATE=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    // Inverted: DISABLEAUTOUPDATE=1 unchecks auto-update, and the setter then
                    // writes "1" to Install_DisableAutoUpdate.
                    this.IsChecked_EnableAutoUpdate = !Option2Bool(tokens[1]);
                }
                else if (commandLineArgs[i].StartsWith("INSTALLINTERNETUSINGFACILITY=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    this.IsChecked_InstallInternet_Using_Facilities = Option2Bool(tokens[1]);
                }
                else if (commandLineArgs[i].StartsWith("INSTALLCALCULATOR=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    this.IsChecked_RedistOtherCalculator = Option2Bool(tokens[1]);
                }
                else if (commandLineArgs[i].StartsWith("INSTALLPRODUCTCULTURE=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    // The command line sets the culture only when the Burn culture variable was
                    // empty. Otherwise the bundle's value wins.
                    if (InstallProductCultureFromRegistrySearch.Length == 0)
                    {
                        this.Install_ProductCulture = tokens[1];
                    }  
                }
                else if (commandLineArgs[i].StartsWith("LICENSESYSTEM=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] tokens = commandLineArgs[i].Split(new char[] { '=' }, 2);
                    // Written to the caller's ref variable, not to a property. DetectComplete then
                    // turns "1" into Nortaro and anything else into FlexLM.
                    if (InstallLicenseSystemFromRegistrySearch.Length == 0)
                    {
                        Install_LicenseSystem = tokens[1];
                    }
                }
            }

        }

        /// <summary>
        /// Starts the slideshow, saves the chosen culture under HKCU so a later run's
        /// DetectComplete can read it back, then records the action before asking the engine to
        /// plan. PlanComplete reads PlannedAction through getCurrentInstallationStatus and
        /// ApplyComplete.
        /// </summary>
        public void Plan(LaunchAction action)
        {

            StartSlideShow();

            string productRegistryKey = interactionService.GetBurnVariable(BurnBundle_Install_ProductRegistryKey);
            string productRegistryKeyProductCulture = interactionService.GetBurnVariable(BurnBundle_Install_ProductRegistryKeyProductCulture);

            WriteRegistry(RegistryHive.CurrentUser, productRegistryKey, productRegistryKeyProductCulture, Install_ProductCulture);

            
            this.PlannedAction = action;
            engine.Plan(this.PlannedAction);
        }

        /// <summary>
        /// A layout folder given on the command line is used directly. Otherwise the current
        /// directory is the default; in Full display a folder dialog lets the user choose, where OK
        /// plans and cancel closes the window.
        /// </summary>
        public void PlanLayout()
        {
            if (String.IsNullOrEmpty(this.bootstrapper.Command.LayoutDirectory))
            {
                LayoutDirectory = Directory.GetCurrentDirectory();

                if (Display.Full == this.bootstrapper.Command.Display)
                {
                    interactionService.RunOnUIThread(() =>
                    {
                        System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog()
                        {
                            RootFolder = Environment.SpecialFolder.MyComputer,
                            SelectedPath = LayoutDirectory,
                        };

                        System.Windows.Forms.DialogResult result = dlg.ShowDialog();

                        if (System.Windows.Forms.DialogResult.OK == result)
                        {
                            LayoutDirectory = dlg.SelectedPath;

                            this.Plan(this.bootstrapper.Command.Action);
                        }
                        else
                        {
                            interactionService.CloseUIAndExit();
                        }
                    });
                    // Returns so that Plan is not called a second time. The dialog's OK branch has
                    // already planned.
                    return;
                }
            }
            else
            {
                LayoutDirectory = this.bootstrapper.Command.LayoutDirectory;
            }

            this.Plan(this.bootstrapper.Command.Action);
        }

        

        #region -Launch

        /// <summary>
        /// Opens the target through the shell with the "open" verb, so URLs go to the default
        /// browser and file paths to their associated program. Any failure is logged and swallowed.
        /// </summary>
        public void LaunchUrl(string uri)
        {
            try
            {
                Process process = new Process
                {
                    StartInfo =
                        {
                            FileName = uri,
                            UseShellExecute = true,
                            Verb = "open"
                        }
                };
                process.Start();
                this.LogEvent("launch URL: SUCCEEDED" + uri);

            }
            catch
            {
                this.LogEvent("ERROR launch URL: FAILED" + uri);
            }
        }

        public void LaunchUrlReleaseNotes()
        {
            this.LaunchUrl(interactionService.GetBurnVariable(BurnBundle_Install_ProductURLReleaseNotes));
        }

        /// <summary>
        /// Starts the executable with the given argument string. Failures are only logged. The log
        /// text joins path and arguments with no separator.
        /// </summary>
        public void LaunchApp(string path, string args)
        {
            try
            {
                this.LogEvent("launch app: " + path + args);
                System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo(path, args);
                System.Diagnostics.Process.Start(processInfo);
                this.LogEvent("launch app: SUCCEEDED" + path + args);
            }
            catch
            {
                this.LogEvent("ERROR launch app: FAILED" + path + args);
            }
        }
        #endregion

        #region -Registry


        /// <summary>
        /// Always reads the 64-bit registry view. A missing key, a missing value or any exception
        /// gives an empty string, so callers test Length &gt; 0 instead of null.
        /// </summary>
        public string ReadRegistry(RegistryHive hKey, string subKey, string keyName)
        {
            try
            {
                RegistryKey key = RegistryKey.OpenBaseKey(hKey, RegistryView.Registry64);

                key = key.OpenSubKey(subKey);

                if (key == null)
                {
                    return "";
                }

                var k_ = key.GetValue(keyName);

                if (k_ == null)
                {
                    return "";
                }
                else
                {
                    return k_.ToString();
                }
            }
            catch (Exception ex)
            {
                LogEvent("Error-ReadRegistry:" +ex.Message + " " + ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Opens the subkey for writing and creates it when missing. Errors are logged and not
        /// rethrown, so Plan carries on even when the culture cannot be saved.
        /// </summary>
        public void WriteRegistry(RegistryHive hKey, string subKey, string keyName, string value)
        {
            try
            {
                RegistryKey key = RegistryKey.OpenBaseKey(hKey, RegistryView.Registry64);

                RegistryKey valKey = key.OpenSubKey(subKey, true);
                if (valKey == null)
                {
                    valKey = key.CreateSubKey(subKey, true);
                }

                if (valKey == null)
                {
                    return;
                }

                valKey.SetValue(keyName, value);

            }
            catch (Exception ex)
            {
                LogEvent("Error-WriteRegistry:" + ex.Message + " " + ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Reads the install folder from HKLM under the product key, then starts the executable
        /// named by Install_ProductFemCenter in that folder with " /INSTALL". When the folder value
        /// is empty, nothing is launched.
        /// </summary>
        public void LaunchFEMCenter()
        {
            string productRegistryKey = interactionService.GetBurnVariable(BurnBundle_Install_ProductRegistryKey);
            string productRegistryKeyName = interactionService.GetBurnVariable(BurnBundle_Install_ProductRegistryKeyName);
            string productFemCenter = interactionService.GetBurnVariable(BurnBundle_Install_ProductFemCenter);

            string un_installPath = ReadRegistry(RegistryHive.LocalMachine,
                productRegistryKey,
                productRegistryKeyName);
            LogEvent("Installed FD directory: " + un_installPath);

            string openFemCenterParameters = " /INSTALL";

            if (un_installPath.Length > 0)
            {
                LaunchApp(Path.Combine(un_installPath, productFemCenter), openFemCenterParameters);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Burn variables carry flags as "1"/"0". Option2Bool is the reverse and treats only the
        /// exact "1" as true.
        /// </summary>
        public static string Bool2Option(bool value)
        {
            return value ? "1" : "0";
        }

        public static bool Option2Bool(string value)
        {
            return value == "1";
        }



        public string Install_ProductType { get; set; }

        string Install_ProductCultureValue;

        public string Install_ProductCulture
        {
            get { return Install_ProductCultureValue; }
            // Stores only canonical culture names. An unpublished value, including null or empty,
            // becomes en-US, and a published one is normalised to its constant, for example
            // "HU-hu" becomes "hu-HU". The result is also written to the culture and TRANSFORMS
            // Burn variables.
            set
            {
                string culture = langIdEn;

                if(IsCulturePublished(value))
                {
                    if (value.Equals(langIdEn, StringComparison.OrdinalIgnoreCase))
                    {
                        culture = langIdEn;
                    }
                    else
                    {
                        if (value.Equals(langIdHu, StringComparison.OrdinalIgnoreCase))
                        {
                            culture = langIdHu;
                        }
                        else
                        {
                            if (value.Equals(langIdPl, StringComparison.OrdinalIgnoreCase))
                            {
                                culture = langIdPl;
                            }
                            else
                            {
                                if (value.Equals(langIdFr, StringComparison.OrdinalIgnoreCase))
                                {
                                    culture = langIdFr;
                                }
                                else
                                {
                                    if (value.Equals(langIdNl, StringComparison.OrdinalIgnoreCase))
                                    {
                                        culture = langIdNl;
                                    }
                                    else
                                    {
                                        if (value.Equals(langIdFi, StringComparison.OrdinalIgnoreCase))
                                        {
                                            culture = langIdFi;
                                        }
                                        else
                                        {
                                            if (value.Equals(langIdDa, StringComparison.OrdinalIgnoreCase))
                                            {
                                                culture = langIdDa;
                                            }
                                            else
                                            {
                                                if (value.Equals(langIdDe, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    culture = langIdDe;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // The change notification uses the Burn variable's name, which happens to match
                // this property's name.
                this.SetProperty(ref Install_ProductCultureValue, culture, BurnBundle_Install_ProductCulture);
                interactionService.SetBurnVariable(BurnBundle_Install_ProductCulture, culture);

                // Example: hu-HU writes ":hu-HU.mst" to TRANSFORMS, while en-US writes an empty
                // string so no transform is applied.
                if(culture== langIdEn)
                {
                    interactionService.SetBurnVariable(BurnBundle_Install_ProductCultureMST, "");
                }
                else
                {
                    interactionService.SetBurnVariable(BurnBundle_Install_ProductCultureMST, ":" + culture + ".mst");
                }
            }
        }

        public string Install_PublishedCultures
        {
            get { return interactionService.GetBurnVariable(BurnBundle_Install_PublishedCultures); }
        }


        /// <summary>
        /// Splits the bundle's comma-separated list and compares each entry case-insensitively.
        /// Entries are not trimmed, so a space after a comma keeps that culture from matching.
        /// </summary>
        private bool IsCulturePublished(string culture)
        {
            string[] cultures= Install_PublishedCultures.Split(',');
            foreach (string pubCulture in cultures) {

                if (pubCulture.Equals(culture, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }


        #region Commands
        public ICommand InstallCommand
        {
            get { return this.InstallCommandValue; }
        }

        public ICommand UninstallCommand
        {
            get { return this.UninstallCommandValue; }
        }

        public ICommand CancelCommand
        {
            get { return this.CancelCommandValue; }
        }

        public ICommand RepairCommand
        {
            get { return this.RepairCommandValue; }
        }

        public ICommand TryAgainCommand
        {
            get { return this.TryAgainCommandValue; }
        }

        public ICommand FinishCommand
        {
            get { return this.FinishCommandValue; }
        }

        public ICommand CloseCommand
        {
            get { return this.CloseCommandValue; }
        }

        public ICommand LnkReleaseNotesCommand
        {
            get { return this.LnkReleaseNotesCommandValue; }
        }

        public ICommand LnkDownloadCenterCommand
        {
            get { return this.LnkDownloadCenterCommandValue; }
        }

        public ICommand LnkSupportCommand
        {
            get { return this.LnkSupportCommandValue; }
        }

        public ICommand LnkHardwareRequirementCommand
        {
            get { return this.LnkHardwareRequirementCommandValue; }
        }

        public ICommand LnkNewFeaturesGuideCommand
        {
            get { return this.LnkNewFeaturesGuideCommandValue; }
        }

        public ICommand LnkLogFileCommand
        {
            get { return this.LnkLogFileCommandValue; }
        }

        public DelegateCommand<System.EventArgs> BtnBrowseFolderCommand { get; private set; }

        DelegateCommand InstallCommandValue;

        DelegateCommand UninstallCommandValue;

        DelegateCommand CancelCommandValue;

        DelegateCommand RepairCommandValue;

        DelegateCommand TryAgainCommandValue;

        DelegateCommand FinishCommandValue;

        DelegateCommand CloseCommandValue;

        DelegateCommand LnkReleaseNotesCommandValue;

        DelegateCommand LnkDownloadCenterCommandValue;

        DelegateCommand LnkSupportCommandValue;

        DelegateCommand LnkHardwareRequirementCommandValue;

        DelegateCommand LnkNewFeaturesGuideCommandValue;

        DelegateCommand LnkLogFileCommandValue;
        #endregion

        int ApplyStatusCodeValue;

        /// <summary>
        /// Besides its own notification, a change also notifies "ApplyStatus". Setting the same
        /// value raises neither.
        /// </summary>
        public int ApplyStatusCode
        {
            get { return this.ApplyStatusCodeValue; }
            set
            {
                if (value != this.ApplyStatusCodeValue)
                {
                    this.SetProperty(ref this.ApplyStatusCodeValue, value);
                    this.OnPropertyChanged("ApplyStatus");
                }
            }
        }

        InstallationStatus StatusValue;

        /// <summary>
        /// Every status change refreshes all command states and the enabled, status text and
        /// log-link bindings through InstallStatusChanged.
        /// </summary>
        public InstallationStatus Status
        {
            get { return this.StatusValue; }
            set { this.SetProperty(ref this.StatusValue, value); this.InstallStatusChanged(); }
        }

        private bool IsEnabled_SlideShowValue = false;

        /// <summary>
        /// Each command's CanExecute depends on Status or Installing, so both setters call this.
        /// The paired properties are notified so that bindings to the Enabled flags update along
        /// with the commands.
        /// </summary>
        public void InstallStatusChanged()
        {
            this.InstallCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("InstallEnabled");
            this.UninstallCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("UninstallEnabled");
            this.RepairCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("RepairEnabled");
            this.CancelCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("CancelEnabled");
            this.TryAgainCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("TryAgainEnabled");
            this.FinishCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("FinishEnabled");
            this.CloseCommandValue.RaiseCanExecuteChanged();
            this.OnPropertyChanged("CloseEnabled");
            this.OnPropertyChanged("LabelStatusMessage");
            this.OnPropertyChanged("LnkLogFileEnabled");
        }

        /// <summary>
        /// These read CanExecute afresh on every get, so they stay true to the command predicates
        /// whenever InstallStatusChanged notifies them.
        /// </summary>
        public bool CancelEnabled { get { return this.CancelCommand.CanExecute(this); } }

        public bool InstallEnabled { get { return this.InstallCommand.CanExecute(this); } }

        public bool UninstallEnabled { get { return this.UninstallCommand.CanExecute(this); } }

        public bool RepairEnabled { get { return this.RepairCommand.CanExecute(this); } }

        public bool TryAgainEnabled { get { return this.TryAgainCommand.CanExecute(this); } }

        public bool FinishEnabled { get { return this.FinishCommand.CanExecute(this); } }

        public bool CloseEnabled { get { return this.CloseCommand.CanExecute(this); } }

        /// <summary>
        /// The log file link is offered only after a failure the user did not cause by cancelling.
        /// </summary>
        public bool LnkLogFileEnabled { get { return (InstallationStatus.Failed == Status && !this.IsCancelled); } }

        public bool IsEnabled_Options
        {
            get
            {
                return IsEnabled_OptionsValue;
            }

            set
            {
                this.SetProperty(ref this.IsEnabled_OptionsValue, value);
            }
        }

        public bool IsEnabled_SlideShow
        {
            get
            {
                return IsEnabled_SlideShowValue;
            }

            set
            {
                this.SetProperty(ref this.IsEnabled_SlideShowValue, value);
            }
        }

        InstallationStatus PreApplyStateValue;

        /// <summary>
        /// Filled by PlanComplete just before Applying. Error restores it on an engine
        /// cancellation, and ApplyComplete uses it to skip the result handling.
        /// </summary>
        public InstallationStatus PreApplyState
        {
            get { return this.PreApplyStateValue; }
            set { this.SetProperty(ref this.PreApplyStateValue, value); }
        }


        bool DowngradeValue;

        public bool Downgrade
        {
            get { return this.DowngradeValue; }
            set { this.SetProperty(ref this.DowngradeValue, value); }
        }

        Version VersionValue;

        /// <summary>
        /// Read once from the WixBundleVersion variable and cached. The AVX2 warning, the slideshow
        /// picture set and the status texts all depend on its Major number.
        /// </summary>
        public Version Version
        {
            get
            {
                if (null == this.VersionValue)
                {
                    this.VersionValue = engine.VersionVariables[BurnBundleVersionVariable];
                }

                return this.VersionValue;
            }
        }

        public string Label_Version
        {

            // Pads the fields to two, two and three digits. For example, version 25.0.3 shows as
            // "25.00.003"; the revision part is dropped.
            get { return String.Format("{0:00}.{1:00}.{2:000}", Version.Major, Version.Minor, Version.Build); }
        }

        /// <summary>
        /// Holds the last planned action. DetectBegin resets it to Unknown, Plan sets it, and
        /// TryAgain replans with it.
        /// </summary>
        public LaunchAction PlannedAction { get; set; }

        int LocalProgressValue;

        public int LocalProgress
        {
            get { return this.LocalProgressValue; }
            set { this.SetProperty(ref this.LocalProgressValue, value); }
        }

        int GlobalProgressValue;

        public int GlobalProgress
        {
            get { return this.GlobalProgressValue; }
            set { this.SetProperty(ref this.GlobalProgressValue, value); }
        }

        string CurrentPackageValue;

        public string CurrentPackage
        {
            get { return this.CurrentPackageValue; }
            set { this.SetProperty(ref this.CurrentPackageValue, value); }
        }

        bool InstallingValue;

        public bool Installing
        {
            get { return this.InstallingValue; }
            set { this.SetProperty(ref this.InstallingValue, value); this.InstallStatusChanged(); }
        }

        bool isCancelledValue;

        public bool IsCancelled
        {
            get { return this.isCancelledValue; }
            set { this.SetProperty(ref this.isCancelledValue, value); }
        }

        /// <summary>
        /// Maps status, planned action, cancel flag and apply code to a localized resource key.
        /// Statuses not listed fall to msgStatus29.
        /// </summary>
        public string getCurrentInstallationStatus()
        {
            switch (this.Status)
            {
                case InstallationStatus.Initializing:
                    return interactionService.GetResourceString("lang_id_msgStatus1");
                case InstallationStatus.DetectedPresent:
                    return interactionService.GetResourceString("lang_id_msgStatus2");
                case InstallationStatus.DetectedNewer:
                    return interactionService.GetResourceString("lang_id_msgStatus3");
                case InstallationStatus.DetectedAbsent:
                    return interactionService.GetResourceString("lang_id_msgStatus4");
                case InstallationStatus.Applying:
                    switch (this.PlannedAction)
                    {
                        case LaunchAction.Layout:
                            return interactionService.GetResourceString("lang_id_msgStatus5");
                        case LaunchAction.Install:
                            return interactionService.GetResourceString("lang_id_msgStatus6");
                        case LaunchAction.Repair:
                            return interactionService.GetResourceString("lang_id_msgStatus7");
                        case LaunchAction.Uninstall:
                            return interactionService.GetResourceString("lang_id_msgStatus8");
                        case LaunchAction.UpdateReplace:
                        case LaunchAction.UpdateReplaceEmbedded:
                            return interactionService.GetResourceString("lang_id_msgStatus9");
                        default:
                            return interactionService.GetResourceString("lang_id_msgStatus10");
                    }
                case InstallationStatus.Applied:
                    switch (this.PlannedAction)
                    {
                        case LaunchAction.Layout:
                            return interactionService.GetResourceString("lang_id_msgStatus11");
                        case LaunchAction.Install:
                            return interactionService.GetResourceString("lang_id_msgStatus12");
                        case LaunchAction.Repair:
                            return interactionService.GetResourceString("lang_id_msgStatus13");
                        case LaunchAction.Uninstall:
                            return interactionService.GetResourceString("lang_id_msgStatus14");
                        case LaunchAction.UpdateReplace:
                        case LaunchAction.UpdateReplaceEmbedded:
                            return interactionService.GetResourceString("lang_id_msgStatus15");
                        default:
                            return interactionService.GetResourceString("lang_id_msgStatus16");
                    }
                // A user cancel takes priority over the action-specific failure text. A failure
                // with no plan (Unknown) ends at msgStatus27.
                case InstallationStatus.Failed:
                    if (this.IsCancelled)
                    {
                        switch (this.PlannedAction)
                        {
                            case LaunchAction.Install:
                                return interactionService.GetResourceString("lang_id_msgStatus17");
                            case LaunchAction.Repair:
                                return interactionService.GetResourceString("lang_id_msgStatus18");
                            case LaunchAction.Uninstall:
                                return interactionService.GetResourceString("lang_id_msgStatus19");
                            default:
                                return interactionService.GetResourceString("lang_id_msgStatus20");
                        }
                    }

                    if (this.PlannedAction != LaunchAction.Unknown)
                    {
                        switch (this.PlannedAction)
                        {
                            case LaunchAction.Layout:
                                return interactionService.GetResourceString("lang_id_msgStatus21");
                            case LaunchAction.Install:
                                // One specific apply HRESULT has its own message during Install;
                                // any other failed Install uses msgStatus22.
                                if (this.ApplyStatusCode == unchecked((int)0x80070670))
                                {
                                    return interactionService.GetResourceString("lang_id_msgStatus37");
                                }
                                return interactionService.GetResourceString("lang_id_msgStatus22");
                            case LaunchAction.Repair:
                                return interactionService.GetResourceString("lang_id_msgStatus23");
                            case LaunchAction.Uninstall:
                                return interactionService.GetResourceString("lang_id_msgStatus24");
                            case LaunchAction.UpdateReplace:
                            case LaunchAction.UpdateReplaceEmbedded:
                                return interactionService.GetResourceString("lang_id_msgStatus25");
                            default:
                                return interactionService.GetResourceString("lang_id_msgStatus26");
                        }
                    }

                    return interactionService.GetResourceString("lang_id_msgStatus27");
                case InstallationStatus.WaitingForReboot:
                    return interactionService.GetResourceString("lang_id_msgStatus28");
                default:
                    return interactionService.GetResourceString("lang_id_msgStatus29");
            }
        }

        /// <summary>
        /// Computed afresh on each get and logged with the bundle version, so every binding refresh
        /// adds a log line.
        /// </summary>
        public string LabelStatusMessage
        {
            get
            {
                string status_ =getCurrentInstallationStatus();
                this.LogEvent("##STATUS##: " + status_ + " ("+ this.Version?.ToString()+")");
                return status_;
            }
        }

        /// <summary>
        /// ApplyComplete reads this backing field directly to decide whether to launch the product
        /// after install.
        /// </summary>
        bool IsChecked_LaunchFDValue = false;
        public bool IsChecked_LaunchFD
        {
            get
            {
                return IsChecked_LaunchFDValue;
            }

            set
            {
                this.SetProperty(ref this.IsChecked_LaunchFDValue, value);
            }
        }

        bool IsChecked_LaunchReleaseNotesValue = false;
        public bool IsChecked_LaunchReleaseNotes
        {
            get
            {
                return IsChecked_LaunchReleaseNotesValue;
            }

            set
            {
                this.SetProperty(ref this.IsChecked_LaunchReleaseNotesValue, value);
            }
        }



        bool IsChecked_InstallInternet_Using_FacilitiesValue = false;

        /// <summary>
        /// Under Nortaro the getter reports true whatever the stored value is, and the checkbox is
        /// enabled only under FlexLM. The LicenseSystemType setter also stores true under Nortaro,
        /// so the Burn variable matches what is shown.
        /// </summary>
        public bool IsChecked_InstallInternet_Using_Facilities
        {
            get
            {
                return IsChecked_InstallInternet_Using_FacilitiesValue || (LicenseSystemType == LicenseSystemTypes.Nortaro) ;
            }
            set
            {
                this.SetProperty(ref this.IsChecked_InstallInternet_Using_FacilitiesValue, value);
                interactionService.SetBurnVariable(BurnBundle_Install_Internet_Using_Facilities, Bool2Option(value));
            }
        }

        public bool IsEnabled_InstallInternet_Using_Facilities
        {
            get
            {
                return LicenseSystemType == LicenseSystemTypes.FlexLM;
            }
        }

        LicenseSystemTypes LicenseSystemValue;
        public LicenseSystemTypes LicenseSystemType
        {
            get
            {
                return LicenseSystemValue;
            }

            // This writes "1" to Install_LicenseSystem for Nortaro and "0" otherwise, then
            // refreshes the internet option's enabled state.
            set
            {
                this.SetProperty(ref this.LicenseSystemValue, value);
                interactionService.SetBurnVariable(BurnBundle_Install_LicenseSystem, Bool2Option(value == LicenseSystemTypes.Nortaro));
                if(LicenseSystemValue == LicenseSystemTypes.Nortaro)
                {
                    IsChecked_InstallInternet_Using_Facilities = true;
                }

                this.OnPropertyChanged("IsEnabled_InstallInternet_Using_Facilities");
            }
        }

        /// <summary>
        /// Each redistributable checkbox writes "1" or "0" to its Burn variable on every set, so
        /// the bundle's package conditions follow the checkbox state.
        /// </summary>
        bool IsChecked_RedistMSVCValue = false;
        public bool IsChecked_RedistMSVC
        {
            get
            {
                return IsChecked_RedistMSVCValue;
            }

            set
            {
                this.SetProperty(ref this.IsChecked_RedistMSVCValue, value);
                interactionService.SetBurnVariable(BurnBundle_RedistMSVCVariable, Bool2Option(value));
            }
        }

        bool IsChecked_RedistOtherCalculatorValue;
        public bool IsChecked_RedistOtherCalculator
        {
            get
            {
                return IsChecked_RedistOtherCalculatorValue;
            }

            set
            {
                this.SetProperty(ref this.IsChecked_RedistOtherCalculatorValue, value);
                interactionService.SetBurnVariable(BurnBundle_RedistOtherComponentsCalculatorVariable, Bool2Option(value));
            }
        }

        bool IsChecked_RedistRealDWGValue;
        public bool IsChecked_RedistRealDWG
        {
            get
            {
                return IsChecked_RedistRealDWGValue;
            }

            set
            {
                this.SetProperty(ref this.IsChecked_RedistRealDWGValue, value);
                interactionService.SetBurnVariable(BurnBundle_RedistRealDWG, Bool2Option(value));
            }
        }

        string TextBoxFolderPathValue;
        public string TextBoxFolderPath
        {
            get
            {
                return TextBoxFolderPathValue;
            }

            // The value must not be null, because Contains is called on it.
            // "[ProgramFiles64Folder]" is expanded from ProgramW6432, or from the ProgramFiles
            // special folder when that is empty, with a separator appended. For example,
            // "[ProgramFiles64Folder]App" becomes "C:\Program Files\App". The result is stored and
            // written to InstallFolder.
            set
            {
                
                string path = value;

                if (path.Contains("[ProgramFiles64Folder]"))
                {
                    var programFilesfolder = Environment.GetEnvironmentVariable("ProgramW6432");

                    if (String.IsNullOrEmpty(programFilesfolder))
                    {
                        programFilesfolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    }

                    if (programFilesfolder.Length>0)
                    {
                        programFilesfolder += Path.DirectorySeparatorChar;
                        LogEvent("SWAP MACRO: [ProgramFiles64Folder] TO: " + programFilesfolder);
                        path = path.Replace("[ProgramFiles64Folder]", programFilesfolder);
                    }

                }

                this.SetProperty(ref this.TextBoxFolderPathValue, path);
                interactionService.SetBurnVariable(BurnBundleInstallDirectoryVariable, path);
            }
        }

        /// <summary>
        /// Has no backing field and raises no notification. It reads and writes the
        /// WixBundleLayoutDirectory variable directly.
        /// </summary>
        public string LayoutDirectory
        {
            get { return interactionService.GetBurnVariable(BurnBundleLayoutDirectoryVariable); }
            set
            {
                interactionService.SetBurnVariable(BurnBundleLayoutDirectoryVariable, value);
            }
        }

        bool IsChecked_EnableAutoUpdateValue;
        public bool IsChecked_EnableAutoUpdate
        {
            get
            {
                return IsChecked_EnableAutoUpdateValue;
            }

            // The checkbox means enabled, while the Burn variable means disabled, so the flag is
            // inverted: checked writes "0".
            set
            {
                this.SetProperty(ref this.IsChecked_EnableAutoUpdateValue, value);
                interactionService.SetBurnVariable(BurnBundle_DisableAutoUpdate, Bool2Option(!value));
            }
        }

        string LabelTitleValue;
        public string LabelTitle
        {
            get
            {
                return LabelTitleValue;
            }

            set
            {
                this.SetProperty(ref this.LabelTitleValue, value);
            }
        }

        int LabelTitleMessageId;

        /// <summary>
        /// Sets the title from a resource and remembers the id, so that the SelectedLanguage setter
        /// can show the same title again in the new language. Id 0 formats in the product's full
        /// name. Any other id returns "" and leaves both the title and the id unchanged.
        /// </summary>
        private string LabelTitleMessageSet(int id)
        {
            string s;

            switch (id)
            {
                case 0:
                    string fullProductName = interactionService.GetBurnVariable(BurnBundle_Install_ProductFullName);
                    s = String.Format(interactionService.GetResourceString("lang_id_LabelTitle1"), fullProductName);
                    break;
                case 1:
                    s = interactionService.GetResourceString("lang_id_LabelTitle3");
                    break;
                case 2:
                    s = interactionService.GetResourceString("lang_id_LabelTitle4");
                    break;
                default:
                    return ""; 
            }

            LabelTitle=s;
            LabelTitleMessageId = id;
            return s;
        }

        #region Slide Show
        string SlideShowImagePathValue;
        public string SlideShowImagePath
        {
            get
            {
                return SlideShowImagePathValue;
            }

            set
            {
                this.SetProperty(ref this.SlideShowImagePathValue, value);
            }
        }

        /// <summary>
        /// Both picture sets are rebuilt on each tick. Major version below 25 uses the 12-picture
        /// set, and 25 or above uses the 13-picture set. Errors are logged and the timer keeps
        /// running.
        /// </summary>
        private void UpdateSlideShowPicture()
        {
            string[] pictures_v24 = new string[]
            {
                "../Properties/Images/slide_fd24_01.png",
                "../Properties/Images/slide_fd24_02.png",
                "../Properties/Images/slide_fd24_03.png",
                "../Properties/Images/slide_fd24_04.png",
                "../Properties/Images/slide_fd24_05.png",
                "../Properties/Images/slide_fd24_06.png",
                "../Properties/Images/slide_fd24_07.png",
                "../Properties/Images/slide_fd24_08.png",
                "../Properties/Images/slide_fd24_09.png",
                "../Properties/Images/slide_fd24_10.png",
                "../Properties/Images/slide_fd24_11.png",
                "../Properties/Images/slide_fd24_12.png"
            };

            string[] pictures_v25= new string[]
            {
                "../Properties/Images/slide_fd25_01.png",
                "../Properties/Images/slide_fd25_02.png",
                "../Properties/Images/slide_fd25_03.png",
                "../Properties/Images/slide_fd25_04.png",
                "../Properties/Images/slide_fd25_05.png",
                "../Properties/Images/slide_fd25_06.png",
                "../Properties/Images/slide_fd25_07.png",
                "../Properties/Images/slide_fd25_08.png",
                "../Properties/Images/slide_fd25_09.png",
                "../Properties/Images/slide_fd25_10.png",
                "../Properties/Images/slide_fd25_11.png",
                "../Properties/Images/slide_fd25_12.png",
                "../Properties/Images/slide_fd25_13.png",
            };

            string[] pictures = Version.Major < 25 ? pictures_v24 : pictures_v25;

            try  {
                this.SlideShowImagePath = pictures[idxSlide];
                // Advances and wraps. With 13 pictures, index 12 is shown and the index then
                // returns to 0.
                idxSlide = (idxSlide + 1 < pictures.Length) ? 
                    idxSlide + 1 : 0;
            }
            catch(Exception ex_) {
                LogEvent("Error-UpdateSlideShowPicture: "+ ex_.Message);
            }

        }

        /// <summary>
        /// Runs on the UI thread because DispatcherTimer ticks on the dispatcher that created it.
        /// Plan calls it, so a TryAgain restarts from the first picture. Errors both inside and
        /// outside the UI call are logged and swallowed.
        /// </summary>
        private void StartSlideShow()
        {
            try
            {
                interactionService.RunOnUIThread(() => { 

                    try
                    {
                        // Stop any currently running slideshow before continuing.
                        if (slideshowTimer != null) { slideshowTimer.Stop(); }

                        // Set the properties that will be bindinged to in the View
                        idxSlide = 0;

                        // Update the first picture right away rather than waiting for the
                        // timer to fire.
                        UpdateSlideShowPicture();

                        // Setup a timer so we can change the picture every few seconds
                        slideshowTimer = new DispatcherTimer();
                        slideshowTimer.Tick += (object sender, EventArgs e) => this.UpdateSlideShowPicture();
                        slideshowTimer.Interval = TimeSpan.FromMilliseconds(slideShowUpdateFrequency);
                        slideshowTimer.Start();

                    }
                    catch (Exception ex_)
                    {
                        LogEvent("Error-StartSlideShow RunOnUIThread: " + ex_.Message);
                    }
                  });

            }
            catch (Exception ex_)
            {
                LogEvent("Error-StartSlideShow: " + ex_.Message);
            }

        }


        #endregion

        private ObservableCollection<Language> LanguagesValue;

        public ObservableCollection<Language> Languages
        {
            get { return this.LanguagesValue; }
            set
            {
                this.SetProperty(ref this.LanguagesValue, value);
            }

        }

        Language SelectedLanguageValue;

        /// <summary>
        /// The value must not be null, because its Id is read at once. Switches the UI language,
        /// writes the culture (which updates the Burn culture and TRANSFORMS variables), then
        /// refreshes the status text and redraws the title with the stored message id.
        /// </summary>
        public Language SelectedLanguage
        {
            get { return this.SelectedLanguageValue; }
            set
            {
                LogEvent("## Current language:" + value.Id.Name + " - " + value.Name);
                this.SetProperty(ref this.SelectedLanguageValue, value);


                interactionService.RunOnUIThread(() =>
                {
                    interactionService.SetLanguage(value.Id);
                });

          
                Install_ProductCulture = value.Id.Name;

                // LanguageChanged is not raised while the product is detected as present; the
                // other steps still run.
                if (Status != InstallationStatus.DetectedPresent)
                {
                    interactionService.RunOnUIThread(() =>
                    {
                        LanguageChanged(Application.Current, new EventArgs());
                    });
                }
                


                interactionService.RunOnUIThread(() =>
                {
                    OnPropertyChanged("LabelStatusMessage");
                });

                interactionService.RunOnUIThread(() =>
                {
                    LabelTitleMessageSet(LabelTitleMessageId);
                });
            }

        }
        #endregion

        #region Private fields
        /// <summary>
        /// Options start enabled. DetectBegin sets them again from the detected state before the
        /// user can act.
        /// </summary>
        private bool IsEnabled_OptionsValue = true;
        #endregion

        private BootstrapperApplication bootstrapper;

        private Engine engine;

        /// <summary>
        /// Used only by ExecutePackageBegin to turn a package id into its display name.
        /// </summary>
        private readonly BootstrapperBundleData bootstrapperBundleData;

        // The imported adapter object
        [Import]
        private IInteractionService interactionService;
    }
}
