/*
 * Keeps one calculator per Type in a process-wide singleton, so every caller asking for the same
 * type gets the same instance, with its stored history, until it is replaced.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.SAP.SessionBrowser {
    [Serializable]
    public class LogicCalculatorManager {
        Dictionary<Type, ICurrentDataLogicCalculator> calculators;
        LogicCalculatorManager() {
            calculators = new Dictionary<Type, ICurrentDataLogicCalculator>();
        }
        /// <summary>
        /// An unregistered type gets a new CurrentDataLogicCalculatorBase, which is stored so the
        /// next request returns it.
        /// </summary>
        public ICurrentDataLogicCalculator GetCurrentDataLogicCalculator(Type type) {
            if (!calculators.ContainsKey(type)) {
                ICurrentDataLogicCalculator calculator = new CurrentDataLogicCalculatorBase();
                RegisterCalculator(type, calculator);
                return calculator;
            } else {
                return calculators[type];
            }

        }

        /// <summary>
        /// Registering a type that is already present replaces its calculator rather than letting
        /// Dictionary.Add throw on the duplicate key.
        /// </summary>
        public void RegisterCalculator(Type type, ICurrentDataLogicCalculator cal) {
            if (calculators.ContainsKey(type)) {
                calculators.Remove(type);
            }
            calculators.Add(type, cal);
        }

        public static LogicCalculatorManager Instance {
            get {
                return lcm;
            }
        }


        /// <summary>
        /// Created once when the class is initialised; Instance returns this object.
        /// </summary>
        static LogicCalculatorManager lcm = new LogicCalculatorManager();
    }
}
