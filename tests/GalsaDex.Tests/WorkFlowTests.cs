/*
 * Tests the workflow framework end to end, without any forms. They cover building item graphs with
 * branches, saving them to XML and reading them back, and how linking, inserting and removing keep
 * the links consistent. They also cover the variable collection and tag replacement, the
 * operations that create, set and test variables, and stopping a running pause. Each test builds
 * its own VariableCollection, so no state passes between tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.Processors;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Analyzers;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.WorkFlowManagement.Processors;
using Xunit;

namespace GalsaDex.Tests
{
    public class WorkFlowTests
    {
        /// <summary>
        /// Round trip: every saved detail of items, links, branch rules and operation settings must
        /// come back after Deserialize, and saving again must give identical XML.
        /// </summary>
        [Fact]
        public void AWorkFlowWithBranchesSavesToXmlAndLoadsBackTheSame()
        {
            // The Yes branch captions and prints the image: its steps hold settings of each kind that operations save their own way.
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var start = new WorkFlowItem(new StartOperation());
            var check = new WorkFlowItem(new AnalyzeVariable("Count", "3", AnalyzerOperator.GreaterThan));
            var caption = new WorkFlowItem(new TextOverlay("a <b> & 'c'", new Font(FontFamily.GenericSerif, 12, FontStyle.Bold), Color.FromArgb(128, 10, 20, 30), true, 45,
                TextAlignment.Right, ContentAlignment.TopLeft, new ScreenMeasurement(40, ScreenUnits.Percent), new ScreenMeasurement(), new ScreenMeasurement(), new ScreenMeasurement()) { ShadowOffset = 7 });
            var print = new WorkFlowItem(new PrintImage { Copies = 3, Orientation = PrintOrientation.Landscape, PreviewOnly = false, LeftMargin = new PrintMeasurement(2.5f, PrintUnits.Centimetres) });
            // The pause is disabled, so the reloaded copy must keep that flag along with its
            // settings.
            var pause = new WorkFlowItem(new Pause { Seconds = 2 }) { Disabled = true };
            var end = new WorkFlowItem(new EndOperation());
            // FirstItem is set on its own rather than coming from Link, and the reloaded FirstItem
            // is compared by Uid.
            workFlow.FirstItem = start;
            workFlow.Link(start, check);
            workFlow.Link(check, caption);
            // check links to two items, so its outgoing links need rules to say which branch is
            // which.
            workFlow.Link(check, pause);
            workFlow.Link(caption, print);
            workFlow.Link(print, end);
            workFlow.Link(pause, end);
            // Each outgoing link of check is tagged with an answer, so FindByLinkRule can pick the
            // branch after the analyzer answers.
            check.ItemsLinkedTo.SetLinkRule(caption, new ImageProcessingLinkRule(AnalyzerYesNo.Yes));
            check.ItemsLinkedTo.SetLinkRule(pause, new ImageProcessingLinkRule(AnalyzerYesNo.No));
            string xml = workFlow.Serialize();

            // A fresh workflow with its own store; the assertion on VariableStore below expects
            // Deserialize to hand this store to the operations it rebuilds.
            var loaded = new ImageProcessingWorkFlow(new VariableCollection());
            loaded.Deserialize(xml);

            // Six items: start, check, caption, print, pause and end. End is reached by two links
            // but is counted once.
            Assert.Equal(6, loaded.Items.Count);
            Assert.Equal(start.Uid, loaded.FirstItem.Uid);
            IWorkFlowItem loadedCheck = loaded.Items.FindByUid(check.Uid);
            var analyzer = Assert.IsType<AnalyzeVariable>(loadedCheck.Operation);
            Assert.Equal((AnalyzerOperator.GreaterThan, "3"), (analyzer.Operator, analyzer.Expression));
            Assert.Same(loaded.VariableStore, analyzer.VariableStore);
            // A newly built rule finds the link, so the test expects rules to match by their
            // answer rather than by object reference.
            Assert.Equal(pause.Uid, Assert.Single(loadedCheck.ItemsLinkedTo.FindByLinkRule(new ImageProcessingLinkRule(AnalyzerYesNo.No))).Uid);
            Assert.Equal(caption.Uid, Assert.Single(loadedCheck.ItemsLinkedTo.FindByLinkRule(new ImageProcessingLinkRule(AnalyzerYesNo.Yes))).Uid);
            IWorkFlowItem loadedPause = loaded.Items.FindByUid(pause.Uid);
            Assert.True(loadedPause.Disabled);
            Assert.Equal(2, ((Pause)loadedPause.Operation).Seconds);
            // Disabling an item does not drop its links: the reloaded pause still leads to end.
            Assert.True(loaded.IsLinked(loadedPause, loaded.Items.FindByUid(end.Uid)));

            var overlay = Assert.IsType<TextOverlay>(loaded.Items.FindByUid(caption.Uid).Operation);
            // The expected font name comes from the original overlay, since the name behind the
            // generic serif family depends on the installed fonts.
            var font = ((TextOverlay)caption.Operation).Font;
            // Colours are compared through ToArgb, which compares only the value, alpha 128
            // included, and not how the Color was built.
            Assert.Equal(("a <b> & 'c'", font.Name, 12f, true, Color.FromArgb(128, 10, 20, 30).ToArgb(), 45f, true, TextAlignment.Right, ContentAlignment.TopLeft, 40, ScreenUnits.Percent, 7),
                (overlay.Text, overlay.Font.Name, overlay.Font.Size, overlay.Font.Bold, overlay.TextColour.ToArgb(), overlay.Rotation, overlay.Antialias, overlay.TextAlignment, overlay.Position, overlay.LeftMargin.Value, overlay.LeftMargin.Unit, overlay.ShadowOffset));
            var printer = Assert.IsType<PrintImage>(loaded.Items.FindByUid(print.Uid).Operation);
            Assert.Equal((3, PrintOrientation.Landscape, false, 2.5f, PrintUnits.Centimetres), (printer.Copies, printer.Orientation, printer.PreviewOnly, printer.LeftMargin.Value, printer.LeftMargin.Unit));
            // Saving the loaded workflow must give exactly the same text, so output order and
            // format must not depend on how the workflow was built.
            Assert.Equal(xml, loaded.Serialize());

            // Settings missing from the XML keep their values; "yes" reads as true.
            overlay.Deserialize("<Operation><Property Name=\"Shadow\">Yes</Property></Operation>");
            // Only Shadow was in this XML; it was false before and now reads true from "Yes",
            // while Text keeps its earlier value.
            Assert.True(overlay.Shadow);
            Assert.Equal("a <b> & 'c'", overlay.Text);
        }

        /// <summary>
        /// Link adds unknown items to the workflow and raises WorkFlowItemAdded once for each, in
        /// link order.
        /// </summary>
        [Fact]
        public void LinkingAddsEachItemOnce_AndInsertNeedsTheItemsLinked()
        {
            var workFlow = new WorkFlow(new VariableCollection());
            var added = new List<IWorkFlowItem>();
            workFlow.WorkFlowItemAdded += (s, e) => added.Add(e.Item);
            var start = new WorkFlowItem(new StartOperation());
            var end = new WorkFlowItem(new EndOperation());
            var middle = new WorkFlowItem(new Pause());
            workFlow.Link(start, end);
            // Linking the same pair again neither re-adds the items nor adds a second link: start
            // keeps one outgoing link.
            workFlow.Link(start, end);
            Assert.Equal(new[] { start, end }, added);
            Assert.Equal(1, start.ItemsLinkedTo.Count);

            // Insert takes the new item, then the item linked from, then the item linked to; end
            // is not linked to start, so this order throws.
            Assert.Throws<WorkFlowException>(() => workFlow.Insert(middle, end, start));
            // Inserting replaces the direct link start→end with start→middle→end.
            workFlow.Insert(middle, start, end);
            Assert.False(workFlow.IsLinked(start, end));
            Assert.True(workFlow.IsLinked(start, middle) && workFlow.IsLinked(middle, end));

            // Removing middle drops both of its links and does not relink start to end, so both
            // counts fall to zero.
            workFlow.Remove(middle);
            Assert.Equal(0, start.ItemsLinkedTo.Count);
            Assert.Equal(0, end.ItemsLinkedFrom.Count);
            Assert.False(workFlow.Items.Contains(middle));
        }

        [Fact]
        public void VariableCollection_SetsFindsAndReportsVariables()
        {
            var variables = new VariableCollection();
            var events = new List<string>();
            variables.VariableAdded += (s, e) => events.Add("added " + e.Variable.Name);
            variables.VariableChanged += (s, e) => events.Add("changed " + e.Variable.Name);

            variables.Set("Width", 640);
            // Setting null keeps 640, yet the event list below shows it still reports a change.
            variables.Set("Width", null);
            // Names are found both bare and in their [tag] form.
            Assert.Equal(640, variables.FindByName("[Width]").Value);
            Assert.Equal(VariableValueType.Number, variables.FindByName("Width").ValueType);

            // A text value switches the variable's type from Number to Text.
            variables.Set("Width", "wide");
            Assert.Equal(VariableValueType.Text, variables.FindByName("Width").ValueType);
            Assert.Equal("wide", variables.FindByValue("wide").Value);
            Assert.Null(variables.FindByName("Height"));
            // Three events: the first Set adds the variable, and each later Set, the null one
            // included, reports a change.
            Assert.Equal(new[] { "added Width", "changed Width", "changed Width" }, events);

            variables.Set("Name", "photo", "The file name");
            Assert.Equal("The file name", variables.FindByName("Name").Description);
            // Known tags are replaced and unknown ones stay as written: "[Name]-640
            // [Height]-[Width]" becomes "photo-640 [Height]-wide".
            Assert.Equal("photo-640 [Height]-wide", VariableUtils.ReplaceVariableTags("[Name]-640 [Height]-[Width]", variables));
        }

        [Fact]
        public void CreateVariable_MakesOrResetsAUserVariableWithItsTypesDefault()
        {
            var variables = new VariableCollection();
            variables.Set("Prefix", "img");
            // Tags in the name are expanded when applied: with Prefix "img", "[Prefix]_count"
            // creates "img_count".
            var create = new CreateVariable("[Prefix]_count", VariableValueType.Number, "Images seen");
            create.VariableStore = variables;
            create.Apply();
            IVariable created = variables.FindByName("img_count");
            // A Number variable starts at 0 stored as a long, so comparing with 0L matches where
            // an int would not.
            Assert.Equal(0L, created.Value);
            Assert.Equal(VariableType.User, created.VariableType);
            Assert.Equal("Images seen", created.Description);

            created.Value = 9L;
            // Applying again resets an existing variable to its default instead of keeping 9.
            create.Apply();
            Assert.Equal(0L, created.Value);
            // An empty name, with no store set, fails with ProcessingException.
            Assert.Throws<ProcessingException>(() => new CreateVariable("", VariableValueType.Text, "").Apply());
        }

        [Fact]
        public void SetVariable_EvaluatesTheExpressionAsTheVariablesType()
        {
            var variables = new VariableCollection();
            variables.Set("Width", 640);
            var set = new SetVariable("Half", "[Width] / 2 + 0.5");
            set.ValueType = VariableValueType.Decimal;
            set.VariableStore = variables;
            // Tags are replaced before the expression is evaluated: 640 / 2 + 0.5 gives 320.5 as a
            // Decimal, which the test compares as a double.
            set.Apply();
            Assert.Equal(320.5, variables.FindByName("Half").Value);

            var text = new SetVariable("Title", "Size \"[Width]\" px") { ValueType = VariableValueType.Text, VariableStore = variables };
            // As Text, tags are replaced and the quotes stay as literal characters.
            text.Apply();
            Assert.Equal("Size \"640\" px", variables.FindByName("Title").Value);

            var bad = new SetVariable("Half", "[Width] +") { ValueType = VariableValueType.Number, VariableStore = variables };
            // An incomplete expression throws and leaves the earlier value and type of Half
            // unchanged.
            Assert.Throws<ProcessingException>(() => bad.Apply());
            Assert.Equal(320.5, variables.FindByName("Half").Value);
            Assert.Equal(VariableValueType.Decimal, variables.FindByName("Half").ValueType);
        }

        [Fact]
        public void AnalyzeVariable_AnswersEachOperator()
        {
            var variables = new VariableCollection();
            new CreateVariable("Count", VariableValueType.Number, "") { VariableStore = variables }.Apply();
            variables.FindByName("Count").Value = 5L;
            new CreateVariable("Name", VariableValueType.Text, "") { VariableStore = variables }.Apply();
            variables.FindByName("Name").Value = "holiday.jpg";

            // Builds a fresh analyzer for each case on the shared store; Analyze returns an object
            // that is cast to the answer.
            Func<string, string, AnalyzerOperator, AnalyzerYesNo> analyze = (name, expression, op) =>
                (AnalyzerYesNo)new AnalyzeVariable(name, expression, op) { VariableStore = variables }.Analyze();

            // The expression is evaluated first: 2 + 3 = 5 equals Count.
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "2 + 3", AnalyzerOperator.EqualTo));
            Assert.Equal(AnalyzerYesNo.No, analyze("Count", "5", AnalyzerOperator.NotEqual));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "4", AnalyzerOperator.GreaterThan));
            Assert.Equal(AnalyzerYesNo.No, analyze("Count", "5", AnalyzerOperator.LessThan));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "5", AnalyzerOperator.GreaterThanEqualTo));
            // The expression may use tags: [Count] * 2 = 10, and 5 ≤ 10.
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "[Count] * 2", AnalyzerOperator.LessThanEqualTo));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", "day", AnalyzerOperator.Contains));
            Assert.Equal(AnalyzerYesNo.No, analyze("Name", "day", AnalyzerOperator.NotContains));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", "holi", AnalyzerOperator.StartsWith));
            // "holiday.jpg" does not end with ".png", so NotEndsWith answers Yes.
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", ".png", AnalyzerOperator.NotEndsWith));
            Assert.Equal(AnalyzerYesNo.No, analyze("Name", ".jpg", AnalyzerOperator.NotEndsWith));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", "x", AnalyzerOperator.NotStartsWith));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", ".jpg", AnalyzerOperator.EndsWith));

            // Analyzing a variable that is not in the store throws AnalyzingException.
            Assert.Throws<AnalyzingException>(() => analyze("Missing", "1", AnalyzerOperator.EqualTo));
        }

        [Fact]
        public void Pause_StopsWhenAsked()
        {
            var pause = new Pause { Seconds = 30 };
            var messages = new List<string>();
            pause.InformationMessageChanged += (s, e) => messages.Add(e.Message);
            // Apply blocks for the whole pause, so it runs on a worker thread while this thread
            // calls Stop.
            var worker = new Thread(pause.Apply);
            worker.Start();
            Thread.Sleep(200);
            pause.Stop();
            // Joining within three seconds of a 30-second pause shows Stop cuts it short, and the
            // last message still reports that pausing finished.
            Assert.True(worker.Join(3000), "the pause did not stop");
            Assert.Equal("Finished pausing", messages[messages.Count - 1]);

            // 61 seconds is rejected, while 2 and 30 were accepted above.
            Assert.Throws<InvalidPropertyValueException>(() => pause.Seconds = 61);
        }
    }
}
