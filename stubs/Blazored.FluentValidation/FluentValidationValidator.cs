// Stand-in for the Blazored.FluentValidation package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

/// <summary>
/// Place inside an EditForm. Validates the form's model with its FluentValidation validator (an IValidator&lt;T&gt; from DI, else the first
/// concrete AbstractValidator&lt;T&gt; with a public parameterless constructor in the model type's assembly; none found: no messages)
/// and puts the messages in the EditContext: all of them when the form validates, the changed field's own when a field changes.
/// </summary>
public class FluentValidationValidator : ComponentBase, IDisposable
{
    private static readonly ConcurrentDictionary<Type, Type?> ScannedValidators = new();

    [CascadingParameter] private EditContext? CurrentEditContext { get; set; }
    [Inject] private IServiceProvider Services { get; set; } = default!;

    private EditContext? context;
    private ValidationMessageStore? store;
    private IValidator? validator;
    private Type? validatorModelType;

    protected override void OnParametersSet()
    {
        if (CurrentEditContext is null)
            throw new InvalidOperationException($"{nameof(FluentValidationValidator)} must be placed inside an EditForm.");
        if (ReferenceEquals(CurrentEditContext, context)) return;
        Unsubscribe();
        context = CurrentEditContext;
        store = new ValidationMessageStore(context);
        context.OnValidationRequested += OnValidationRequested;
        context.OnFieldChanged += OnFieldChanged;
    }

    private void OnValidationRequested(object? sender, ValidationRequestedEventArgs e)
    {
        store!.Clear();
        var model = context!.Model;
        foreach (var error in Validate(model)) store.Add(ToField(model, error.PropertyName), error.ErrorMessage);
        context.NotifyValidationStateChanged();
    }

    private void OnFieldChanged(object? sender, FieldChangedEventArgs e)
    {
        store!.Clear(e.FieldIdentifier);
        var model = context!.Model;
        foreach (var error in Validate(model))
            if (ToField(model, error.PropertyName).Equals(e.FieldIdentifier)) store.Add(e.FieldIdentifier, error.ErrorMessage);
        context.NotifyValidationStateChanged();
    }

    private IEnumerable<global::FluentValidation.Results.ValidationFailure> Validate(object model)
    {
        if (validatorModelType != model.GetType())
        {
            validatorModelType = model.GetType();
            validator = FindValidator(validatorModelType);
        }
        return validator?.Validate(new ValidationContext<object>(model)).Errors ?? Enumerable.Empty<global::FluentValidation.Results.ValidationFailure>();
    }

    private IValidator? FindValidator(Type modelType)
    {
        if (Services.GetService(typeof(IValidator<>).MakeGenericType(modelType)) is IValidator registered) return registered;
        var type = ScannedValidators.GetOrAdd(modelType, static model =>
        {
            Type?[] types;
            try { types = model.Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            var wanted = typeof(AbstractValidator<>).MakeGenericType(model);
            return types.FirstOrDefault(t => t is { IsAbstract: false, IsGenericTypeDefinition: false } && wanted.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) is not null);
        });
        return type is null ? null : (IValidator)Activator.CreateInstance(type)!;
    }

    /// <summary>Maps a FluentValidation property path such as "Address.City" or "Items[0].Name" to the object and property it names.</summary>
    private static FieldIdentifier ToField(object model, string path)
    {
        if (string.IsNullOrEmpty(path)) return new FieldIdentifier(model, string.Empty);
        object current = model;
        var parts = path.Split('.');
        for (var i = 0; i < parts.Length; i++)
        {
            var part = parts[i];
            var bracket = part.IndexOf('[');
            var name = bracket < 0 ? part : part[..bracket];
            var indexes = bracket < 0 ? Array.Empty<string>() : part[(bracket + 1)..].TrimEnd(']').Split("][");
            if (i == parts.Length - 1) return new FieldIdentifier(current, name); // a trailing index names the collection property
            object? next = name.Length == 0 ? current : current.GetType().GetProperty(name)?.GetValue(current);
            foreach (var index in indexes) next = Element(next, index);
            if (next is null) return new FieldIdentifier(model, path);
            current = next;
        }
        return new FieldIdentifier(model, path);
    }

    private static object? Element(object? collection, string index) =>
        collection is IList list && int.TryParse(index, out var i) && i >= 0 && i < list.Count ? list[i] : null;

    private void Unsubscribe()
    {
        if (context is null) return;
        context.OnValidationRequested -= OnValidationRequested;
        context.OnFieldChanged -= OnFieldChanged;
        store?.Clear();
    }

    public void Dispose() => Unsubscribe();
}
