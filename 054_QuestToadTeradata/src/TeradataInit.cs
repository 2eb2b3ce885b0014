/*
 * Gives the loader this assembly's start-up steps. Registering the exception wrapper runs at high
 * priority and connection setup at low priority. Added to these is one step for each class
 * carrying InitStepAttribute. The scan reflects over every type in this assembly and binds each
 * marked class to its static Init method. A marked class without such a method makes enumeration
 * of the scan throw ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Quest.Toad.Loading;

namespace Quest.Toad.Teradata
{
  internal sealed class TeradataInit : IAssemblyInit
  {
    public InitSteps GetInitializationSteps
    {
      get
      {
        InitSteps initializationSteps = new InitSteps(new IInitStep[2]
        {
          (IInitStep) new InitStep(InitPriority.High, new Action(TeradataExceptionWrapper.Init)),
          (IInitStep) new InitStep(InitPriority.Low, new Action(TeradataConnection.Init))
        });
        // The scan is a lazy iterator, so reflection and any ApplicationException happen when
        // AddRange walks it.
        initializationSteps.AddRange(this.GetClassesMarkedWithInitAttribute());
        return initializationSteps;
      }
    }

    private IEnumerable<IInitStep> GetClassesMarkedWithInitAttribute()
    {
      foreach (Type t in this.GetType().Assembly.GetTypes())
      {
        if (t.IsClass)
        {
          // With inherit set to false, only an attribute placed on the class itself counts, and
          // only the first one is used.
          object[] customAttributes = t.GetCustomAttributes(typeof (InitStepAttribute), false);
          if (customAttributes != null && customAttributes.Length != 0)
          {
            InitStepAttribute attrib = (InitStepAttribute) customAttributes[0];
            // Both public and non-public static methods qualify; instance methods are never found.
            MethodInfo method = t.GetMethod(attrib.MethodName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (method == (MethodInfo) null)
              throw new ApplicationException("Unable to initialize type " + t.FullName);
            InitStep result = new InitStep(attrib.InitPriority, (Action) (() =>
            {
              // The target is null because the method is static, and no arguments are passed, so
              // Init must take no parameters.
              method.Invoke((object) null, (object[]) null);
            }));
            yield return (IInitStep) result;
          }
        }
      }
    }
  }
}
