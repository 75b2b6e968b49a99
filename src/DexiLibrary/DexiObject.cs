/*
 * Base for named model objects: it keeps a name and a description, copies them, and uses detached
 * DexiObject copies as undo snapshots. Static counters record every construction and finalization,
 * read through the singleton MetaClass.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DexiLibrary
{
  /// <summary>
  /// Base of the model's named objects: name and description, copying, undo state, and a
  /// MetaClass that stands for the class itself (its "class methods" and object counters).
  /// </summary>
  public class DexiObject : DexiUtils.IUndoable, INameable
  {
    private static long fCreatedObjects;
    private static long fFinalizedObjects;

    private string fName;
    private string fDescription;

    public DexiObject(string aName = "", string aDescription = "")
    {
      // The copy constructor chains here, so each object is counted once, whatever constructor
      // made it.
      Interlocked.Increment(ref fCreatedObjects);
      fName = aName;
      fDescription = aDescription;
    }

    public DexiObject(DexiObject aObject)
      : this()
    {
      // AssignObject is virtual, so a subclass override runs here, even though this constructor
      // builds a DexiObject.
      AssignObject(aObject);
    }

    ~DexiObject()
    {
      Interlocked.Increment(ref fFinalizedObjects);
    }

    /// <summary>
    /// Name and Description go through these virtual accessors, so subclasses can redirect where
    /// the values live.
    /// </summary>
    protected virtual string GetName() => fName;
    protected virtual void SetName(string aName) { fName = aName; }
    protected virtual string GetDescription() => fDescription;
    protected virtual void SetDescription(string aDescription) { fDescription = aDescription; }

    public string Name
    {
      get { return GetName(); }
      set { SetName(value); }
    }

    public string Description
    {
      get { return GetDescription(); }
      set { SetDescription(value); }
    }

    /// <summary>Copies the name and description; a null object leaves them as they are.</summary>
    public virtual void AssignObject(DexiObject aObject)
    {
      if (aObject == null)
        return;
      Name = aObject.Name;
      Description = aObject.Description;
    }

    public override string ToString() => Name;

    public virtual void CollectUndoableObjects(List<DexiUtils.IUndoable> aList)
    {
      DexiUtils.UndoUtils.Include(aList, this);
    }

    public virtual bool EqualStateAs(DexiUtils.IUndoable aObj)
    {
      // Only name and description are compared; any non-DexiObject gives false.
      return aObj is DexiObject lObj && Name == lObj.Name && Description == lObj.Description;
    }

    public virtual DexiUtils.IUndoable GetUndoState()
    {
      // The snapshot is a plain DexiObject holding only the name and description.
      var lState = new DexiObject();
      lState.AssignObject(this);
      return lState;
    }

    public virtual void SetUndoState(DexiUtils.IUndoable aState)
    {
      // A state that is not a DexiObject becomes null, and AssignObject then leaves both fields
      // unchanged.
      AssignObject(aState as DexiObject);
    }

    public virtual DexiObject.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }

    public class MetaClass
    {
      public static readonly MetaClass Instance = new MetaClass();

      protected MetaClass() { }

      public virtual Type ActualType() => typeof(DexiObject);

      public long CreatedObjects => Interlocked.Read(ref fCreatedObjects);
      public long FinalizedObjects => Interlocked.Read(ref fFinalizedObjects);
      /// <summary>
      /// Objects that are unreachable but not yet finalized still count as active; 10 created and 4
      /// finalized gives 6.
      /// </summary>
      public long ActiveObjects => CreatedObjects - FinalizedObjects;

      public object @new() => new DexiObject();
    }
  }
}
