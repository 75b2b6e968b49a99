namespace DexiWin {

/// <summary>
/// A report form shown in a tab, controlled by parameter and manager forms.
/// </summary>
public interface ITabReportCtrlForm {

#region Methods

/// <summary>
/// Init, DataChanged and SettingsChanged are callbacks for the report tab.
/// </summary>
void Init();
void DataChanged();
void SettingsChanged();

#endregion

#region Properties

/// <summary>
/// Report and the parameter and manager forms are set from outside the tab form.
/// </summary>
DexiLibrary.DexiReport Report { get; set; }
FormReportParameters ParamForm { get; set; }
FormReportManager ManagerForm { get; set; }

#endregion

} // ITabReportCtrlForm

}
