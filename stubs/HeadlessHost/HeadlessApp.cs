// Stand-in for the platform and its renderer: starts the app with no screen, then lists what the
// current page and any dialog over it show as numbered text lines and acts on them as a user would.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Maui.Dispatching;
using MordheimLedgerApp;

namespace HeadlessHost;

public sealed class HeadlessApp
{
    private readonly ConditionalWeakTable<object, View> _realised = new();
    private readonly List<Element> _items = [];
    private readonly List<string> _lines = [];
    public HostDispatcher Dispatcher { get; } = new();
    public Window Window { get; private set; } = null!;

    public void Start()
    {
        SynchronizationContext.SetSynchronizationContext(Dispatcher);
        DispatcherProvider.SetCurrent(Dispatcher);
        var app = MauiProgram.CreateMauiApp();
        var application = (Application)app.Services.GetRequiredService<IApplication>();
        Window = ((IApplication)application).CreateWindow(null) as Window ?? throw new InvalidOperationException();
        Dispatcher.Pump();
    }

    private Page CurrentPage
    {
        get
        {
            var page = Window.Page!;
            if (page is Shell { CurrentItem.CurrentItem: { } section })
                return section.Stack.Count > 1 ? section.Stack[^1] : ((IShellContentController)section.CurrentItem).GetOrCreateContent();
            return page is NavigationPage nav ? nav.CurrentPage : page;
        }
    }

    public string Show()
    {
        _items.Clear();
        _lines.Clear();
        var sb = new StringBuilder();
        if (Window.Page is Shell shell)
        {
            sb.AppendLine("tabs: " + string.Join(" | ", shell.Items.SelectMany(i => i.Items).SelectMany(s => s.Items)
                .Select(c => (c == shell.CurrentItem?.CurrentItem?.CurrentItem ? "*" : "") + c.Title + $" (go //{((ShellSection)c.Parent).Route}/{c.Route})")));
        }
        var page = CurrentPage;
        sb.AppendLine("== " + (page.Title is { Length: > 0 } t ? t : page.GetType().Name));
        Render(page, sb, 0);
        foreach (var modal in Window.Navigation.ModalStack.Concat(page.Navigation.ModalStack).Distinct())
        {
            sb.AppendLine("== dialog");
            Render(modal, sb, 0);
        }
        return sb.ToString();
    }

    private void Line(StringBuilder sb, int depth, Element element, string text)
    {
        _items.Add(element);
        _lines.Add(text);
        sb.Append(new string(' ', depth * 2)).Append(_items.Count).Append(". ").AppendLine(text);
    }

    private void Render(Element element, StringBuilder sb, int depth)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        switch (element)
        {
            case Label label:
                var text = label.FormattedText is { } f ? string.Concat(f.Spans.Select(s => s.Text)) : label.Text;
                if (!string.IsNullOrWhiteSpace(text))
                    Line(sb, depth, label, Tappable(label) ? $"<{text}>" : text);
                return;
            case Button button:
                var tip = ToolTipProperties.GetText(button) ?? (button.Parent is { } holder ? ToolTipProperties.GetText(holder) : null);
                Line(sb, depth, button, $"[{button.Text}]" + (tip is null ? "" : $" ({tip})") + (button.IsEnabled ? "" : " (disabled)"));
                return;
            case ImageButton image:
                Line(sb, depth, image, "[image]");
                return;
            case Entry entry:
                Line(sb, depth, entry, $"entry {entry.Placeholder}: \"{entry.Text}\"");
                return;
            case Editor editor:
                Line(sb, depth, editor, $"editor {editor.Placeholder}: \"{editor.Text}\"");
                return;
            case Picker picker:
                Line(sb, depth, picker, $"picker {picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-")} of {string.Join(", ", picker.Items)}");
                return;
            case CheckBox check:
                Line(sb, depth, check, check.IsChecked ? "[x]" : "[ ]");
                return;
            case Switch toggle:
                Line(sb, depth, toggle, toggle.IsToggled ? "(on)" : "(off)");
                return;
            case ItemsView items:
                RenderItems(items, sb, depth);
                return;
        }
        if (element is View view && Tappable(view))
        {
            Line(sb, depth, view, "<tap>");
            depth++;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            Render(child, sb, depth);
        if (element is ContentPage { Content: { } content } && !((IVisualTreeElement)element).GetVisualChildren().Contains(content))
            Render(content, sb, depth);
    }

    private void RenderItems(ItemsView items, StringBuilder sb, int depth)
    {
        var source = items.ItemsSource?.Cast<object>().ToList() ?? [];
        var grouped = items is GroupableItemsView { IsGrouped: true } g ? g : null;
        if (source.Count == 0 && items.EmptyView is { } empty)
        {
            if (empty is string s) Line(sb, depth, items, s);
            else if (empty is View v) { v.Parent ??= items; Render(v, sb, depth); }
        }
        foreach (var entry in source)
        {
            if (grouped is not null)
            {
                if (grouped.GroupHeaderTemplate is { } header)
                    Render(Realise(items, entry, header, "header"), sb, depth);
                foreach (var child in (IEnumerable)entry)
                    RenderItem(items, child, sb, depth + 1);
            }
            else
                RenderItem(items, entry, sb, depth);
        }
    }

    private void RenderItem(ItemsView items, object item, StringBuilder sb, int depth)
    {
        var selected = items is SelectableItemsView s && (s.SelectedItem == item || s.SelectedItems?.Contains(item) == true);
        var view = Realise(items, item, items.ItemTemplate, "item");
        if (items is SelectableItemsView { SelectionMode: not SelectionMode.None })
        {
            Line(sb, depth, view, selected ? "(*) item" : "( ) item");
            depth++;
        }
        Render(view, sb, depth);
    }

    private View Realise(ItemsView items, object item, DataTemplate? template, string kind)
    {
        var key = kind == "item" ? item : (object)(kind, item);
        if (kind != "item" || !_realised.TryGetValue(item, out var view) || view.Parent != items)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, items);
            view = template?.CreateContent() as View ?? new Label { Text = item.ToString() };
            view.BindingContext = item;
            view.Parent = items;
            if (kind == "item")
                _realised.AddOrUpdate(item, view);
        }
        return view;
    }

    private static bool InputTransparent(Element? element) =>
        element is not null && (element is VisualElement { InputTransparent: true } || InputTransparent(element.Parent));

    private static bool Tappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    private Element Item(string which)
    {
        if (int.TryParse(which, out var n) && n >= 1 && n <= _items.Count)
            return _items[n - 1];
        Show(); // a text names what is on screen now
        var index = _lines.FindIndex(l => l == $"[{which}]" || l == which || l == $"<{which}>");
        if (index < 0)
            index = _lines.FindIndex(l => l.Contains(which));
        return index >= 0 ? _items[index] : throw new ArgumentException($"nothing shown as {which}");
    }

    public void Tap(string which)
    {
        var element = Item(which);
        switch (element)
        {
            case Button button:
                if (button.IsEnabled && !InputTransparent(button)) button.SendClicked();
                break;
            case ImageButton image:
                // Unlike a device, where a disabled or input-transparent ImageButton takes no tap,
                // this clicks it whatever its state.
                image.SendClicked();
                break;
            case CheckBox or Switch:
                Toggle(which);
                return;
            default:
                var view = (View)element;
                // A tap on a tile's or a header's text taps the tile or header.
                while (!Tappable(view) && view.Parent is View parent and not ItemsView)
                    view = parent;
                // The selection and gesture taps below ignore IsEnabled and InputTransparent,
                // which on a device keep a disabled or input-transparent view from being tapped.
                if (view.Parent is SelectableItemsView { SelectionMode: not SelectionMode.None } list && view.BindingContext is { } item)
                {
                    Select(list, item);
                    break;
                }
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!
                        .Invoke(tap, [view, null]);
                break;
        }
        Dispatcher.Pump();
    }

    private static void Select(SelectableItemsView list, object item)
    {
        if (list.SelectionMode == SelectionMode.Multiple)
        {
            if (!list.SelectedItems.Remove(item))
                list.SelectedItems.Add(item);
        }
        else
            list.SelectedItem = list.SelectedItem == item ? null : item;
    }

    public void Type(string which, string text)
    {
        switch (Item(which))
        {
            // Setting Text raises one change for the whole text, and Completed follows every time,
            // as if return were pressed; a user typing changes the text one character at a time
            // and need not raise Completed.
            case Entry entry: entry.Text = text; entry.SendCompleted(); break;
            case Editor editor: editor.Text = text; break;
            default: throw new ArgumentException($"{which} takes no text");
        }
        Dispatcher.Pump();
    }

    public void Pick(string which, string choice)
    {
        var picker = Item(which) as Picker ?? throw new ArgumentException($"{which} is no picker");
        var index = picker.Items.IndexOf(choice);
        picker.SelectedIndex = index >= 0 ? index : throw new ArgumentException($"{choice} is not offered");
        Dispatcher.Pump();
    }

    public void Toggle(string which)
    {
        switch (Item(which))
        {
            case CheckBox check: check.IsChecked = !check.IsChecked; break;
            case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
            default: throw new ArgumentException($"{which} does not toggle");
        }
        Dispatcher.Pump();
    }

    public void Go(string route)
    {
        _ = Shell.Current.GoToAsync(route);
        Dispatcher.Pump();
    }

    public void Back()
    {
        var modals = Window.Navigation.ModalStack;
        if (modals.Count > 0)
        {
            if (!modals[^1].SendBackButtonPressed()) _ = Window.Navigation.PopModalAsync();
        }
        else if (!CurrentPage.SendBackButtonPressed()) _ = Shell.Current.GoToAsync("..");
        Dispatcher.Pump();
    }
}
