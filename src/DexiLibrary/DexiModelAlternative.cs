/*
 * Presents one alternative stored inside a DexiModel, picked out by its index, as an object with a
 * name, a description and a value per attribute. It keeps no data of its own: name and description
 * are read from and written to the model's AltNames entry at that index, and values live in each
 * attribute's alternative slot, so every change lands directly in the model. Copy and ModifyFrom
 * move values between this view and a standalone DexiAlternative by walking the attribute tree
 * recursively. The nested MetaClass is a singleton that reports the type and builds new instances.
 */
using System;
using System.Collections.Generic;

using DexiUtils;

namespace DexiLibrary {
  public class DexiModelAlternative : DexiObject, IDexiAlternative {
    /// <summary>
    /// Owning model; Attributes returns null when it is null.
    /// </summary>
    private DexiModel fModel; // 2016-02-12
    /// <summary>
    /// Index used both into the model's AltNames and into every attribute's alternative values, so
    /// the two must refer to the same alternative.
    /// </summary>
    private int fIndex; // 2017-08-22


    protected override string GetName() {
      string result = fModel.AltNames[fIndex].Name; // 2017-08-22 // 2020-07-21
      return result;
    }


    protected override void SetName(string aName) {
      fModel.AltNames[fIndex].Name = aName;
    }


    protected override string GetDescription() {
      string result = fModel.AltNames[fIndex].Description;
      return result;
    }


    protected override void SetDescription(string aDescription) {
      fModel.AltNames[fIndex].Description = aDescription; 
    }


    protected DexiValue GetValue(DexiAttribute aAtt) { // 2016-02-11 // 2017-08-22
      DexiValue result = aAtt.get_AltValue(fIndex);
      return result;
    }


    protected void SetValue(DexiAttribute aAtt, DexiValue aValue) { // 2016-02-11 // 2017-08-22
      aAtt.set_AltValue(fIndex, aValue);
    }


    /// <summary>
    /// The base class gets empty name and description because GetName and SetName redirect to the
    /// model.
    /// </summary>
    public DexiModelAlternative(DexiModel aModel, int aIdx) // 2016-02-12 // 2017-08-22
      : base("", "") {
      fModel = aModel;
      fIndex = aIdx;
    }


    [System.Runtime.CompilerServices.IndexerName("Value")]
    public DexiValue this[DexiAttribute aAtt] {
      get {
        DexiValue result = GetValue(aAtt);
        return result;
      }
      set {
        SetValue(aAtt, value);
      }
    }  
    
    
    public List<DexiAttribute> Attributes {
      get { return fModel?.Root.CollectInputs(false, null); }
    }
    
    
    /// <summary>
    /// The walk starts at the root's inputs and CopyValue recurses into each subtree; values are
    /// stored as GetValue returns them, whereas ModifyFrom copies each one first.
    /// </summary>
    public DexiAlternative Copy() {
      DexiAlternative result = new DexiAlternative(Name, Description);
      for (int i = 0; i < fModel.Root.InpCount; i++)
       CopyValue(result, fModel.Root[i]);
      return result;
    }


    public void ModifyFrom(DexiAlternative aAlt) {
      for (int i = 0; i < fModel.Root.InpCount; i++)
       CopyValue1(aAlt, this, fModel.Root[i]);    
    }



    public override DexiObject.MetaClass GetMetaClass() {
      return MetaClass.Instance;
    }


    private void CopyValue(IDexiAlternative aAlt, DexiAttribute aAtt) {
      aAlt[aAtt] = GetValue(aAtt);
      for (int i = 0; i < aAtt.InpCount; i++)
        CopyValue(aAlt, aAtt[i]);
    }


    /// <summary>
    /// A null source value is skipped, so the target keeps its current value for that attribute;
    /// non-null values are copied through DexiValue's MetaClass before being stored.
    /// </summary>
    private static void CopyValue1(DexiAlternative aAlt, DexiModelAlternative aTarget, DexiAttribute aAtt) {
      DexiValue src = aAlt[aAtt];
      if (src != null)
        aTarget[aAtt] = DexiValue.MetaClass.Instance.CopyValue(src);
      for (int i = 0; i < aAtt.InpCount; i++)
        CopyValue1(aAlt, aTarget, aAtt[i]);
    }


    #region Meta
    public class MetaClass : DexiObject.MetaClass {
      /// <summary>
      /// Single shared instance, created once by the static constructor.
      /// </summary>
      public static readonly MetaClass Instance;


      protected MetaClass() {
      }


      static MetaClass() {
        Instance = new MetaClass();
      }


      public override Type ActualType() {
        return typeof(DexiModelAlternative);
      }


      public Object @new(DexiModel aModel, int aIdx) {
        return new DexiModelAlternative(aModel, aIdx);
      }

    } // MetaClass

    #endregion

  } // DexiModelAlternative

} // namespace DexiLibrary
