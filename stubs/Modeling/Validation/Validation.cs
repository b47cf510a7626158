// Stand-in for the Visual Studio Modeling SDK (validation), written from the designer's callers,
// not recalled from the SDK. A class marked [ValidationState(Enabled)] takes part in validation;
// the controller calls each of its [ValidationMethod] methods whose categories match the run, with
// a context that collects the errors they log.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	/// <summary>Whether a class's validation methods run.</summary>
	public enum ValidationState
	{
		Enabled,
		Disabled
	}

	/// <summary>When validation runs.</summary>
	[Flags]
	public enum ValidationCategories
	{
		Open = 1,
		Load = 2
	}

	/// <summary>Turns validation on or off for a domain class and the classes derived from it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ValidationStateAttribute : Attribute
	{
		public ValidationStateAttribute(ValidationState state)
		{
			State = state;
		}

		public ValidationState State { get; private set; }
	}

	/// <summary>Marks a method (taking a ValidationContext) that validates its element in the given categories.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute(ValidationCategories categories)
		{
			Categories = categories;
		}

		public ValidationCategories Categories { get; private set; }
	}

	/// <summary>An error logged by a validation method.</summary>
	public sealed class ValidationMessage
	{
		internal ValidationMessage(string description, string code, ModelElement[] elements)
		{
			Description = description;
			Code = code;
			Elements = Array.AsReadOnly(elements ?? new ModelElement[0]);
		}

		public string Description { get; private set; }
		public string Code { get; private set; }
		public ReadOnlyCollection<ModelElement> Elements { get; private set; }
	}

	/// <summary>What a validation run hands its methods: the categories and the log.</summary>
	public class ValidationContext
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();

		public ValidationContext(ValidationCategories categories)
		{
			Categories = categories;
		}

		public ValidationCategories Categories { get; private set; }

		public ReadOnlyCollection<ValidationMessage> Messages
		{
			get { return this.messages.AsReadOnly(); }
		}

		/// <summary>Logs an error about the given elements.</summary>
		public void LogError(string description, string code, params ModelElement[] elements)
		{
			this.messages.Add(new ValidationMessage(description, code, elements));
		}
	}

	/// <summary>Runs the validation methods of a store's elements.</summary>
	public class ValidationController
	{
		/// <summary>Validates every element of the store in the given categories; true when no error was logged.</summary>
		public bool Validate(Store store, ValidationCategories categories)
		{
			if (store == null) throw new ArgumentNullException("store");
			ValidationContext context = new ValidationContext(categories);
			foreach (ModelElement element in new List<ModelElement>(store.ElementDirectory.AllElements))
			{
				if (element.IsDeleted || !IsEnabled(element.GetType())) continue;
				foreach (MethodInfo method in GetValidationMethods(element.GetType(), categories))
				{
					try
					{
						method.Invoke(element, new object[] { context });
					}
					catch (TargetInvocationException exception)
					{
						throw new InvalidOperationException("Validation method " + method.DeclaringType.Name + "." + method.Name + " failed.", exception.InnerException);
					}
				}
			}
			return context.Messages.Count == 0;
		}

		private static bool IsEnabled(Type type)
		{
			ValidationStateAttribute state = (ValidationStateAttribute)Attribute.GetCustomAttribute(type, typeof(ValidationStateAttribute), true);
			return state != null && state.State == ValidationState.Enabled;
		}

		private static IEnumerable<MethodInfo> GetValidationMethods(Type type, ValidationCategories categories)
		{
			for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
			{
				foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ValidationMethodAttribute attribute = (ValidationMethodAttribute)Attribute.GetCustomAttribute(method, typeof(ValidationMethodAttribute), false);
					if (attribute == null || (attribute.Categories & categories) == 0) continue;
					// An override is called through the declaration it overrides, not a second time.
					if (method.GetBaseDefinition().DeclaringType != current) continue;
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 1 && typeof(ValidationContext).IsAssignableFrom(parameters[0].ParameterType)) yield return method;
				}
			}
		}
	}
}
