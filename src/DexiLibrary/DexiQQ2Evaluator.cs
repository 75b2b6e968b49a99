/*
 * Evaluator variant that gives each tabular function a DexiQQ2Model as its per-function model in
 * place of the base model.
 */
using DexiUtils;

namespace DexiLibrary
{
  public class DexiQQ2Evaluator : DexiQEvaluator
  {
    public DexiQQ2Evaluator(DexiModel aModel)
      : base(aModel)
    {
    }

    protected override DexiQModel NewFunctModel(DexiTabularFunction aFunct)
    {
      return (DexiQModel) new DexiQQ2Model(aFunct);
    }
  }
}
