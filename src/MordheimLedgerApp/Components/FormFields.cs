/*
 * Provides small form building blocks whose captions, descriptions and errors are all labels made
 * by the Bound extension at the end. Bound binds a label's text to a property of the host view
 * itself, optionally colours it from a dynamic resource key, and ties its visibility to a boolean
 * property. FormField and LabeledEntry expose their texts and HasError flags as bindable
 * properties that their inner stacks bind to. DatabaseEntryHeader does the same for an entry's
 * kind, name and name error. The button subclasses fetch localized text from Strings once, when
 * they are constructed.
 */
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Components;

/// <summary>A form row: caption, description, the field (its content) and the error while HasError.</summary>
[ContentProperty(nameof(Field))]
public class FormField : ContentView
{
    public static readonly BindableProperty CaptionProperty = BindableProperty.Create(nameof(Caption), typeof(string), typeof(FormField));
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(FormField));
    public static readonly BindableProperty ErrorProperty = BindableProperty.Create(nameof(Error), typeof(string), typeof(FormField));
    public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(FormField));

    /// <summary>
    /// Children are caption, description and error, in that order, until Field inserts a view at
    /// index 2, just above the error.
    /// </summary>
    private readonly VerticalStackLayout _stack = new() { Spacing = 2 };

    public FormField()
    {
        _stack.Add(this.Bound(nameof(Caption), bold: true));
        _stack.Add(this.Bound(nameof(Description), "AppTextMuted"));
        // The error label is visible only while HasError is true.
        _stack.Add(this.Bound(nameof(Error), "AppDanger", nameof(HasError)));
        Content = _stack;
    }

    public string? Caption { get => (string?)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
    public string? Description { get => (string?)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public string? Error { get => (string?)GetValue(ErrorProperty); set => SetValue(ErrorProperty, value); }
    public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }

    public View? Field
    {
        // With only the three fixed labels the count is 3 and the getter returns null. Once a
        // field is inserted, index 2 holds it.
        get => _stack.Children.Count > 3 ? (View)_stack.Children[2] : null;
        // Each set inserts without removing. A second assignment pushes the earlier view down to
        // index 3, and the getter then returns the newer one.
        set => _stack.Insert(2, value);
    }
}

/// <summary>A captioned entry with its error below while HasError.</summary>
public class LabeledEntry : ContentView
{
    public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(LabeledEntry));
    /// <summary>
    /// The default binding mode is TwoWay, so an outer binding on Text receives what the user types
    /// without stating a mode.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(LabeledEntry), null, BindingMode.TwoWay);
    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(LabeledEntry));
    public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(LabeledEntry));
    public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(LabeledEntry));
    public static readonly BindableProperty IsOptionalProperty = BindableProperty.Create(nameof(IsOptional), typeof(bool), typeof(LabeledEntry));
    /// <summary>
    /// Defaults to Keyboard.Default, so the entry gets the ordinary keyboard until a caller picks
    /// another.
    /// </summary>
    public static readonly BindableProperty EntryKeyboardProperty = BindableProperty.Create(nameof(EntryKeyboard), typeof(Keyboard), typeof(LabeledEntry), Keyboard.Default);

    public LabeledEntry()
    {
        var entry = new Entry();
        // Typing flows Entry → this view's Text → any outer binding, and outer changes flow back
        // into the entry.
        entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
        entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
        entry.SetBinding(InputView.KeyboardProperty, new Binding(nameof(EntryKeyboard), source: this));
        // The order is caption, entry, then the error, which shows only while HasError is true.
        Content = new VerticalStackLayout { Spacing = 2, Children = { this.Bound(nameof(Label), "AppTextMuted"), entry, this.Bound(nameof(ErrorText), "AppDanger", nameof(HasError)) } };
    }

    public string? Label { get => (string?)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
    public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
    public string? ErrorText { get => (string?)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
    public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
    /// <summary>The field may stay empty.</summary>
    public bool IsOptional { get => (bool)GetValue(IsOptionalProperty); set => SetValue(IsOptionalProperty, value); }
    public Keyboard EntryKeyboard { get => (Keyboard)GetValue(EntryKeyboardProperty); set => SetValue(EntryKeyboardProperty, value); }
}

/// <summary>The head of an entry's form: what kind of entry, its name, and the name's error.</summary>
public class DatabaseEntryHeader : ContentView
{
    public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(string), typeof(DatabaseEntryHeader));
    public static readonly BindableProperty ItemNameProperty = BindableProperty.Create(nameof(ItemName), typeof(string), typeof(DatabaseEntryHeader));
    public static readonly BindableProperty ItemNameErrorProperty = BindableProperty.Create(nameof(ItemNameError), typeof(string), typeof(DatabaseEntryHeader));

    /// <summary>
    /// The name error label has no visibility binding. It stays in the stack and is simply empty
    /// while ItemNameError has no text.
    /// </summary>
    public DatabaseEntryHeader() =>
        Content = new VerticalStackLayout { this.Bound(nameof(Type), "AppTextMuted"), this.Bound(nameof(ItemName), bold: true), this.Bound(nameof(ItemNameError), "AppDanger") };

    public string? Type { get => (string?)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
    public string? ItemName { get => (string?)GetValue(ItemNameProperty); set => SetValue(ItemNameProperty, value); }
    public string? ItemNameError { get => (string?)GetValue(ItemNameErrorProperty); set => SetValue(ItemNameErrorProperty, value); }
}

public class StyledPicker : Picker;

/// <summary>A small square button; its style (BaseButton, DeleteButton) gives its glyph.</summary>
public class SquareButton : Button;

public class OkButton : Button
{
    /// <summary>
    /// Strings.Get runs once, here; the text is not looked up again after construction.
    /// </summary>
    public OkButton() => Text = Strings.Get("BtnOk");
}

public class CancelButton : Button
{
    public CancelButton() => Text = Strings.Get("BtnCancel");
}

/// <summary>
/// Holds the Bound extension that every labelled view in this namespace uses to build its text
/// rows.
/// </summary>
internal static class BoundLabels
{
    /// <summary>A label showing a property of the view; coloured by a resource key, visible while another property is true.</summary>
    public static Label Bound(this BindableObject view, string path, string? colorKey = null, string? visibleWhen = null, bool bold = false)
    {
        var label = new Label { FontAttributes = bold ? FontAttributes.Bold : FontAttributes.None };
        // The source is the view passed in, not the label's BindingContext, so the label follows
        // that view's property whatever context it inherits.
        label.SetBinding(Label.TextProperty, new Binding(path, source: view));
        // Uses a dynamic resource, so the colour changes later when the key is replaced, for
        // example by Palette.Apply.
        if (colorKey is not null) label.SetDynamicResource(Label.TextColorProperty, colorKey);
        // The named property must be boolean; the label hides whenever it is false.
        if (visibleWhen is not null) label.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibleWhen, source: view));
        return label;
    }
}
