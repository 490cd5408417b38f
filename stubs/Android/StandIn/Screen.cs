// Device stand-in: the phone's screen as text, one visible element a line, numbered where it can be tapped, typed into or toggled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android.StandIn
{
    public partial class Phone
    {
        class Item
        {
            public int Number;
            public string Text;
            public Action Tap;
            public Action<string> Type;
            public Action Toggle;
        }

        class Shown
        {
            public readonly StringBuilder Lines = new StringBuilder();
            public readonly List<Item> Items = new List<Item>();
            public string Text => Lines.ToString();
        }

        Shown Build()
        {
            var s = new Shown();
            var alert = alerts.LastOrDefault();
            if (alert is AlertArguments a)
                s.Lines.AppendLine($"!! ALERT {a.Title}: {a.Message} [{string.Join("] [", new[] { a.Accept, a.Cancel }.Where(b => b != null))}]");
            else if (alert is ActionSheetArguments sheet)
                s.Lines.AppendLine($"!! CHOOSE {sheet.Title}: [{string.Join("] [", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null))}]");
            var chain = PageChain();
            if (chain.Count > 0)
            {
                var page = chain.Last();
                s.Lines.AppendLine($"== {page.Title ?? page.GetType().Name} ==");
                if (chain.OfType<TabbedPage>().LastOrDefault() is TabbedPage tabs)
                    foreach (var tab in tabs.Children)
                        Line(s, "Tab " + Quote(tab.Title) + (tab == tabs.CurrentPage ? " (current)" : ""), new Item { Tap = () => tabs.CurrentPage = tab });
                foreach (var tool in chain.SelectMany(p => p.ToolbarItems))
                    Line(s, "Toolbar " + Quote(tool.Text), new Item { Tap = () => ((IMenuItemController)tool).Activate() });
                Describe(s, page, false);
            }
            List<string> log;
            lock (DeviceState.ScreenLog) log = DeviceState.ScreenLog.Skip(logStart).ToList();
            if (log.Count > 0)
            {
                s.Lines.AppendLine("-- log --");
                foreach (var line in log.Skip(Math.Max(0, log.Count - 8))) s.Lines.AppendLine(line);
            }
            return s;
        }

        static string Quote(string text) => "\"" + text + "\"";

        static void Line(Shown s, string text, Item item = null, int depth = 0)
        {
            var indent = new string(' ', depth * 2);
            if (item == null)
            {
                s.Lines.AppendLine(indent + text);
                return;
            }
            item.Number = s.Items.Count + 1;
            item.Text = text;
            s.Items.Add(item);
            s.Lines.AppendLine($"{indent}[{item.Number}] {text}");
        }

        /// <summary>Adds the element's line (and its children's); inside a tappable element, plain text is already on its line.</summary>
        void Describe(Shown s, Element element, bool inTappable, int depth = 0)
        {
            if (element == null || element is VisualElement ve && !ve.IsVisible) return;
            if (element is ContentPage page) { Describe(s, page.Content, inTappable, depth); return; }

            var view = element as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            Item item = null;
            // Taps check only IsEnabled. InputTransparent is not looked at, and every tap
            // recognizer fires once whatever its NumberOfTapsRequired. On a real Android device an
            // input-transparent view gets no touches, and a double-tap recognizer waits for two
            // taps. Typing sets Text in one step without raising Completed, which a keyboard's
            // return key would raise. On a SearchBar, typing presses search at once. Pickers, date
            // and time pickers and sliders get no item here, so unlike on a device they can't be
            // changed.
            if (element is Button button && button.IsEnabled) item = new Item { Tap = button.SendClicked };
            else if (taps.Count > 0 && view.IsEnabled) item = new Item { Tap = () => taps.ForEach(t => t.SendTapped(view)) };
            else if (element is Entry entry) item = new Item { Type = text => entry.Text = text };
            else if (element is Editor editor) item = new Item { Type = text => editor.Text = text };
            else if (element is SearchBar search) item = new Item { Type = text => { search.Text = text; search.OnSearchButtonPressed(); } };
            else if (element is Switch toggle) item = new Item { Toggle = () => toggle.IsToggled = !toggle.IsToggled };

            var renderer = view != null ? Renderer(view) : null;
            if (renderer != null)
            {
                var canvas = new Android.Graphics.Canvas();
                renderer.View.Draw(canvas);
                var text = TypeName(element) + ": " + renderer.View.DescribeForScreen() + (canvas.Drawn.Count > 0 ? " (" + string.Join(", ", canvas.Drawn) + ")" : "");
                Line(s, text, item, depth);
                foreach (var (itemText, tap) in renderer.View.ScreenItems())
                    Line(s, itemText, new Item { Tap = tap }, depth + 1);
                if (element is ListView rendered) Cells(s, rendered, depth + 1);
                return;
            }

            var own = Text(element);
            if (item != null && item.Tap != null && !(element is Button))
            {
                var texts = new List<string>();
                Texts(element, texts);
                if (texts.Count == 0 && element.Parent is ILayoutController overlaid)
                    foreach (var sibling in overlaid.Children.Where(c => c != element)) Texts(sibling, texts);
                Line(s, own ?? TypeName(element) + " " + string.Join(" / ", texts.Where(t => !string.IsNullOrEmpty(t))), item, depth);
                Children(s, element, true, depth + 1);
                return;
            }
            if (own != null && (item != null || !inTappable)) Line(s, own, item, depth);
            if (element is ListView list) Cells(s, list, depth + 1);
            Children(s, element, inTappable, depth);
        }

        void Children(Shown s, Element element, bool inTappable, int depth)
        {
            if (element is ILayoutController layout)
                foreach (var child in layout.Children.ToList()) Describe(s, child, inTappable, depth);
        }

        void Cells(Shown s, ListView list, int depth)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    Line(s, "Group " + Quote(CellText(items[g]) ?? group.Name), null, depth);
                    for (int i = 0; i < group.Count; i++)
                    {
                        int gi = g, ii = i;
                        Cell(s, group[i], () => list.NotifyRowTapped(gi, ii, group[ii]), depth + 1);
                    }
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    int ii = i;
                    Cell(s, items[i], () => list.NotifyRowTapped(ii, items[ii]), depth);
                }
            }
        }

        void Cell(Shown s, Cell cell, Action tap, int depth)
        {
            Line(s, "Row " + CellText(cell), new Item { Tap = tap }, depth);
            if (cell is ViewCell viewCell) Describe(s, viewCell.View, true, depth + 1);
        }

        static string CellText(Cell cell)
        {
            if (cell is TextCell text) return string.Join(" / ", new[] { text.Text, text.Detail }.Where(t => !string.IsNullOrEmpty(t)));
            if (cell is SwitchCell sw) return sw.Text + (sw.On ? " on" : " off");
            if (cell is EntryCell entry) return entry.Label + " " + Quote(entry.Text);
            if (cell is ViewCell viewCell)
            {
                var texts = new List<string>();
                Texts(viewCell.View, texts);
                return string.Join(" / ", texts.Where(t => !string.IsNullOrEmpty(t)));
            }
            return cell?.GetType().Name;
        }

        /// <summary>The texts of the element and its visible descendants.</summary>
        static void Texts(Element element, List<string> texts)
        {
            if (element == null || element is VisualElement ve && !ve.IsVisible) return;
            if (element is Label || element is Button) texts.Add((element as Label)?.Text ?? (element as Button)?.Text);
            if (element is ILayoutController layout)
                foreach (var child in layout.Children) Texts(child, texts);
        }

        static string TypeName(Element element) => element.GetType().Name;

        static string Source(ImageSource source) =>
            source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : source != null ? "stream" : "(none)";

        /// <summary>The element's own line, or null for plain containers.</summary>
        static string Text(Element element)
        {
            var faded = element is VisualElement v && v.Opacity < 1 ? $" (opacity {v.Opacity:0.##})" : "";
            switch (element)
            {
                case Label label: return "Label " + Quote(label.Text ?? label.FormattedText?.ToString()) + faded;
                case Button button: return "Button " + Quote(button.Text) + (button.IsEnabled ? "" : " (disabled)") + faded;
                case Entry entry: return "Entry " + Quote(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text) + (string.IsNullOrEmpty(entry.Placeholder) ? "" : " placeholder " + Quote(entry.Placeholder));
                case Editor editor: return "Editor " + Quote(editor.Text);
                case SearchBar search: return "SearchBar " + Quote(search.Text) + (string.IsNullOrEmpty(search.Placeholder) ? "" : " placeholder " + Quote(search.Placeholder));
                case Switch toggle: return "Switch " + (toggle.IsToggled ? "on" : "off");
                case Image image: return "Image " + Source(image.Source) + faded;
                case ActivityIndicator busy: return busy.IsRunning ? "ActivityIndicator (busy)" : null;
                case ProgressBar progress: return $"ProgressBar {progress.Progress:P0}";
                case Picker picker: return "Picker " + Quote(picker.SelectedItem?.ToString()) + " " + picker.Title;
                case DatePicker date: return "DatePicker " + date.Date.ToString(date.Format);
                case TimePicker time: return "TimePicker " + time.Time;
                case WebView web: return "WebView " + ((web.Source as UrlWebViewSource)?.Url ?? "html");
                case ListView _: return "ListView";
                case BoxView _: return null;
                case Layout _: return null;
                case View _: return TypeName(element) + (element.GetType().GetProperty("Source")?.GetValue(element) is ImageSource source ? " " + Source(source) : "") + faded;
                default: return null;
            }
        }
    }
}
