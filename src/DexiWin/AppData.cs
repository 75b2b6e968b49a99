using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;
using DexiUtils;

namespace DexiWin {
  /// <summary>
  /// Data shared by the whole application: the main form, image lists, shared dialogs, the
  /// in-app clipboard, the report formatting queue and the open models with their windows.
  /// </summary>
  public static class AppData {
    private static ImageList fAppImages, fModelImages, fScaleImages;
    private static FormNameEdit fNameEditForm;
    private static FormSearch fSearchForm;
    private static DexiScaleList fPredefinedScales;
    private static readonly Dictionary<DexiModel, FormModel> fModelForms = new Dictionary<DexiModel, FormModel>();

    public static MainForm AppForm { get; set; }

    /// <summary>Tab icons of a model window.</summary>
    public static ImageList AppImages => fAppImages ??= MakeImageList(
      "ImgModel", "ImgModel", "ImgAlternatives", "ImgAlternativeDescr", "ImgEvaluation", "ImgEvaluationQQ",
      "ImgChart", "ImgFirstChart", "ImgReport", "ImgReport", "ImgTree", "DirTopDown");

    /// <summary>Attribute icons: basic, aggregate (Root) and linked attributes.</summary>
    public static ImageList ModelImages => fModelImages ??= MakeImageList(
      "Basic", "ImgScale", "Root", "ImgFunction", "Link", "ImgAttributeDuplicate");

    public static ImageList ScaleImages => fScaleImages ??= MakeImageList(
      "ImgScaleDiscrete", "ImgScaleDiscrete", "ImgScaleContinuous", "ImgScaleContinuous");

    public static Font CurrentAppFont => AppForm?.Font ?? Control.DefaultFont;

    public static RptHtmlParameters HtmlParams { get; set; } = new DexiHtmlParameters();

    /// <summary>Text reports are saved as one page of unlimited width and height.</summary>
    public static FmtLengths TextPageDimensions { get; set; } = new FmtLengths(-1, -1);

    public static FormNameEdit NameEditForm => fNameEditForm ??= new FormNameEdit();

    public static FormSearch SearchForm => fSearchForm ??= new FormSearch();

    public static SearchParameters SearchParams { get; set; } = new SearchParameters { SearchName = true };

    /// <summary>The subtree last copied or cut in any model window.</summary>
    public static DexiAttribute SubtreeCopy { get; set; }

    /// <summary>Scales offered by FormScaleSelect besides those of the model.</summary>
    public static DexiScaleList PredefinedScales {
      get {
        if (fPredefinedScales == null) {
          fPredefinedScales = new DexiScaleList();
          foreach (var names in new[] { "no; yes", "low; medium; high", "bad; acceptable; good", "unacc; acc; good; exc" })
            fPredefinedScales.Add(new DexiDiscreteScale(names.Split(new[] { "; " }, System.StringSplitOptions.None)));
        }
        return fPredefinedScales;
      }
    }

    /// <summary>Report tabs waiting to be formatted; MainForm drains it when idle.</summary>
    public static Queue<CtrlFormReport> ToDoQueue { get; } = new Queue<CtrlFormReport>();

    public static void NewModelContext(DexiModel aModel, FormModel aForm, CtrlFormModel aCtrl) {
      // The model tab is reached through aForm.ModelControl.
      fModelForms[aModel] = aForm;
    }

    public static void RemoveModelContext(DexiModel aModel) {
      if (aModel != null)
        fModelForms.Remove(aModel);
    }

    public static FormModel ModelForm(DexiModel aModel) =>
      aModel != null && fModelForms.TryGetValue(aModel, out var f) ? f : null;

    private static ImageList MakeImageList(params string[] aKeysAndResources) {
      var result = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
      for (int i = 0; i < aKeysAndResources.Length; i += 2)
        result.Images.Add(aKeysAndResources[i],
          DEXiWin.Properties.Resources.ResourceManager.GetObject(aKeysAndResources[i + 1]) as Image ?? new Bitmap(16, 16));
      return result;
    }
  }
}
