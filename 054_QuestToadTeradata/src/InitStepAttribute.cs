/*
 * Marks a class so that TeradataInit finds it by reflection and runs its static method named by
 * MethodName at the given priority.
 */
using System;
using Quest.Toad.Loading;

namespace Quest.Toad.Teradata
{
  [AttributeUsage(AttributeTargets.Class)]
  internal class InitStepAttribute : Attribute
  {
    public InitPriority InitPriority { get; private set; }

    public string MethodName
    {
      get
      {
        return "Init";
      }
    }

    public InitStepAttribute(InitPriority initPriority)
    {
      this.InitPriority = initPriority;
    }
  }
}
