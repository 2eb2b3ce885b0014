// Stand-in for System.Workflow.ComponentModel.Compiler (WF3, not served): activity validation.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Workflow.ComponentModel.Compiler
{
	[Serializable]
	public sealed class ValidationError
	{
		public ValidationError(string errorText, int errorNumber) : this(errorText, errorNumber, false) { }
		public ValidationError(string errorText, int errorNumber, bool isWarning) : this(errorText, errorNumber, isWarning, null) { }
		public ValidationError(string errorText, int errorNumber, bool isWarning, string propertyName)
		{
			ErrorText = errorText;
			ErrorNumber = errorNumber;
			IsWarning = isWarning;
			PropertyName = propertyName;
		}
		public string ErrorText { get; private set; }
		public int ErrorNumber { get; private set; }
		public bool IsWarning { get; private set; }
		public string PropertyName { get; set; }
		public override string ToString() { return (IsWarning ? "warning " : "error ") + ErrorNumber + ": " + ErrorText; }
	}

	[Serializable]
	public sealed class ValidationErrorCollection : Collection<ValidationError>
	{
		public ValidationErrorCollection() { }
		public ValidationErrorCollection(IEnumerable<ValidationError> value) { AddRange(value); }
		public void AddRange(IEnumerable<ValidationError> value)
		{
			foreach (ValidationError e in value)
				Add(e);
		}
		public bool HasErrors
		{
			get
			{
				foreach (ValidationError e in this)
					if (!e.IsWarning)
						return true;
				return false;
			}
		}
		public bool HasWarnings
		{
			get
			{
				foreach (ValidationError e in this)
					if (e.IsWarning)
						return true;
				return false;
			}
		}
	}

	public class ValidationManager : IServiceProvider
	{
		private readonly IServiceProvider serviceProvider;

		public ValidationManager(IServiceProvider serviceProvider) : this(serviceProvider, true) { }
		public ValidationManager(IServiceProvider serviceProvider, bool validateChildActivities)
		{
			this.serviceProvider = serviceProvider;
			ValidateChildActivities = validateChildActivities;
		}

		public bool ValidateChildActivities { get; private set; }

		public object GetService(Type serviceType)
		{
			return serviceProvider != null ? serviceProvider.GetService(serviceType) : null;
		}

		/// <summary>The validators named by ActivityValidatorAttribute on the type and its bases, nearest first.</summary>
		public Validator[] GetValidators(Type type)
		{
			List<Validator> list = new List<Validator>();
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (ActivityValidatorAttribute a in t.GetCustomAttributes(typeof(ActivityValidatorAttribute), false))
				{
					Type vt = Type.GetType(a.ValidatorTypeName) ?? a.ValidatorType;
					if (vt != null)
					{
						list.Add((Validator)Activator.CreateInstance(vt));
						return list.ToArray();
					}
				}
			}
			list.Add(typeof(CompositeActivity).IsAssignableFrom(type) ? new CompositeActivityValidator() : new ActivityValidator());
			return list.ToArray();
		}
	}

	public class Validator
	{
		public virtual ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			if (manager == null)
				throw new ArgumentNullException("manager");
			if (obj == null)
				throw new ArgumentNullException("obj");
			return new ValidationErrorCollection();
		}

		public virtual ValidationError ValidateActivityChange(Activity activity, ActivityChangeAction action)
		{
			return null;
		}
	}

	public abstract class ActivityChangeAction
	{
	}

	public class DependencyObjectValidator : Validator
	{
	}

	public class ActivityValidator : DependencyObjectValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors = base.Validate(manager, obj);
			Activity activity = obj as Activity;
			if (activity == null)
				throw new ArgumentException("The object is not an activity.", "obj");
			// Only an empty name is reported here. WF3's ActivityValidator also checks that the
			// name is a valid identifier and validates the activity's properties and bindings.
			if (string.IsNullOrEmpty(activity.Name))
				errors.Add(new ValidationError("The activity has no name.", 0x116, false, "Name"));
			return errors;
		}
	}

	public class CompositeActivityValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors = base.Validate(manager, obj);
			CompositeActivity composite = obj as CompositeActivity;
			if (composite != null && manager.ValidateChildActivities)
			{
				foreach (Activity child in composite.EnabledActivities)
					foreach (Validator v in manager.GetValidators(child.GetType()))
						errors.AddRange(v.Validate(manager, child));
			}
			return errors;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ActivityValidatorAttribute : Attribute
	{
		public ActivityValidatorAttribute(Type validatorType)
		{
			ValidatorType = validatorType;
			ValidatorTypeName = validatorType != null ? validatorType.AssemblyQualifiedName : null;
		}
		public ActivityValidatorAttribute(string validatorTypeName)
		{
			ValidatorTypeName = validatorTypeName;
		}
		public Type ValidatorType { get; private set; }
		public string ValidatorTypeName { get; private set; }
	}
}
