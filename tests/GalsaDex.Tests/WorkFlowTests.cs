using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Imaging.ImageProcessing;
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
    public enum Shade { Light, Dark }

    /// <summary>An operation with a setting of each kind that Operation serializes its own way.</summary>
    public class SettingsOperation : Operation
    {
        public Shade Shade { get; set; } = Shade.Light;
        public bool Flag { get; set; }
        public Color Colour { get; set; } = Color.Black;
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 8);
        public ScreenMeasurement Width { get; set; } = new ScreenMeasurement();
        public PrintMeasurement Height { get; set; } = new PrintMeasurement();
        public int Count { get; set; }
        public string Text { get; set; } = "";
    }

    public class WorkFlowTests
    {
        [Fact]
        public void AWorkFlowWithBranchesSavesToXmlAndLoadsBackTheSame()
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            var start = new WorkFlowItem(new StartOperation());
            var check = new WorkFlowItem(new AnalyzeVariable("Count", "3", AnalyzerOperator.GreaterThan));
            var create = new WorkFlowItem(new CreateVariable("Big", VariableValueType.Number, "Set when the count is big"));
            var pause = new WorkFlowItem(new Pause { Seconds = 2 }) { Disabled = true };
            var end = new WorkFlowItem(new EndOperation());
            workFlow.FirstItem = start;
            workFlow.Link(start, check);
            workFlow.Link(check, create);
            workFlow.Link(check, pause);
            workFlow.Link(create, end);
            workFlow.Link(pause, end);
            check.ItemsLinkedTo.SetLinkRule(create, new ImageProcessingLinkRule(AnalyzerYesNo.Yes));
            check.ItemsLinkedTo.SetLinkRule(pause, new ImageProcessingLinkRule(AnalyzerYesNo.No));
            string xml = workFlow.Serialize();

            var loaded = new ImageProcessingWorkFlow(new VariableCollection());
            loaded.Deserialize(xml);

            Assert.Equal(5, loaded.Items.Count);
            Assert.Equal(start.Uid, loaded.FirstItem.Uid);
            IWorkFlowItem loadedCheck = loaded.Items.FindByUid(check.Uid);
            var analyzer = Assert.IsType<AnalyzeVariable>(loadedCheck.Operation);
            Assert.Equal(AnalyzerOperator.GreaterThan, analyzer.Operator);
            Assert.Equal("3", analyzer.Expression);
            Assert.Same(loaded.VariableStore, analyzer.VariableStore);
            Assert.Equal(pause.Uid, Assert.Single(loadedCheck.ItemsLinkedTo.FindByLinkRule(new ImageProcessingLinkRule(AnalyzerYesNo.No))).Uid);
            Assert.Equal(create.Uid, Assert.Single(loadedCheck.ItemsLinkedTo.FindByLinkRule(new ImageProcessingLinkRule(AnalyzerYesNo.Yes))).Uid);
            IWorkFlowItem loadedPause = loaded.Items.FindByUid(pause.Uid);
            Assert.True(loadedPause.Disabled);
            Assert.Equal(2, ((Pause)loadedPause.Operation).Seconds);
            Assert.True(loaded.IsLinked(loadedPause, loaded.Items.FindByUid(end.Uid)));
            Assert.Equal(xml, loaded.Serialize());
        }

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
            workFlow.Link(start, end);
            Assert.Equal(new[] { start, end }, added);
            Assert.Equal(1, start.ItemsLinkedTo.Count);

            Assert.Throws<WorkFlowException>(() => workFlow.Insert(middle, end, start));
            workFlow.Insert(middle, start, end);
            Assert.False(workFlow.IsLinked(start, end));
            Assert.True(workFlow.IsLinked(start, middle) && workFlow.IsLinked(middle, end));

            workFlow.Remove(middle);
            Assert.Equal(0, start.ItemsLinkedTo.Count);
            Assert.Equal(0, end.ItemsLinkedFrom.Count);
            Assert.False(workFlow.Items.Contains(middle));
        }

        [Fact]
        public void OperationSettingsOfEachKindSurviveSerializeAndDeserialize()
        {
            var saved = new SettingsOperation
            {
                Shade = Shade.Dark,
                Flag = true,
                Colour = Color.FromArgb(128, 10, 20, 30),
                Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold),
                Width = new ScreenMeasurement(40, ScreenUnits.Percent),
                Height = new PrintMeasurement(2.5f, PrintUnits.Centimetres),
                Count = 42,
                Text = "a <b> & 'c'",
            };
            var loaded = new SettingsOperation();
            loaded.Deserialize(saved.Serialize());

            Assert.Equal(Shade.Dark, loaded.Shade);
            Assert.True(loaded.Flag);
            Assert.Equal(saved.Colour.ToArgb(), loaded.Colour.ToArgb());
            Assert.Equal(saved.Font.Name, loaded.Font.Name);
            Assert.Equal(12, loaded.Font.Size);
            Assert.True(loaded.Font.Bold);
            Assert.Equal(40, loaded.Width.Value);
            Assert.Equal(ScreenUnits.Percent, loaded.Width.Unit);
            Assert.Equal(2.5f, loaded.Height.Value);
            Assert.Equal(PrintUnits.Centimetres, loaded.Height.Unit);
            Assert.Equal(42, loaded.Count);
            Assert.Equal("a <b> & 'c'", loaded.Text);

            // Settings missing from the XML keep their values; "yes" reads as true.
            var partial = new SettingsOperation { Count = 7 };
            partial.Deserialize("<Operation><Property Name=\"Flag\">Yes</Property></Operation>");
            Assert.True(partial.Flag);
            Assert.Equal(7, partial.Count);
        }

        [Fact]
        public void VariableCollection_SetsFindsAndReportsVariables()
        {
            var variables = new VariableCollection();
            var events = new List<string>();
            variables.VariableAdded += (s, e) => events.Add("added " + e.Variable.Name);
            variables.VariableChanged += (s, e) => events.Add("changed " + e.Variable.Name);

            variables.Set("Width", 640);
            variables.Set("Width", null);
            Assert.Equal(640, variables.FindByName("[Width]").Value);
            Assert.Equal(VariableValueType.Number, variables.FindByName("Width").ValueType);

            variables.Set("Width", "wide");
            Assert.Equal(VariableValueType.Text, variables.FindByName("Width").ValueType);
            Assert.Equal("wide", variables.FindByValue("wide").Value);
            Assert.Null(variables.FindByName("Height"));
            Assert.Equal(new[] { "added Width", "changed Width", "changed Width" }, events);

            variables.Set("Name", "photo", "The file name");
            Assert.Equal("The file name", variables.FindByName("Name").Description);
            Assert.Equal("photo-640 [Height]-wide", VariableUtils.ReplaceVariableTags("[Name]-640 [Height]-[Width]", variables));
        }

        [Fact]
        public void CreateVariable_MakesOrResetsAUserVariableWithItsTypesDefault()
        {
            var variables = new VariableCollection();
            variables.Set("Prefix", "img");
            var create = new CreateVariable("[Prefix]_count", VariableValueType.Number, "Images seen");
            create.VariableStore = variables;
            create.Apply();
            IVariable created = variables.FindByName("img_count");
            Assert.Equal(0L, created.Value);
            Assert.Equal(VariableType.User, created.VariableType);
            Assert.Equal("Images seen", created.Description);

            created.Value = 9L;
            create.Apply();
            Assert.Equal(0L, created.Value);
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
            set.Apply();
            Assert.Equal(320.5, variables.FindByName("Half").Value);

            var text = new SetVariable("Title", "Size \"[Width]\" px") { ValueType = VariableValueType.Text, VariableStore = variables };
            text.Apply();
            Assert.Equal("Size \"640\" px", variables.FindByName("Title").Value);

            var bad = new SetVariable("Half", "[Width] +") { ValueType = VariableValueType.Number, VariableStore = variables };
            Assert.Throws<ProcessingException>(() => bad.Apply());
            Assert.Equal(320.5, variables.FindByName("Half").Value);
        }

        [Fact]
        public void AnalyzeVariable_AnswersEachOperator()
        {
            var variables = new VariableCollection();
            new CreateVariable("Count", VariableValueType.Number, "") { VariableStore = variables }.Apply();
            variables.FindByName("Count").Value = 5L;
            new CreateVariable("Name", VariableValueType.Text, "") { VariableStore = variables }.Apply();
            variables.FindByName("Name").Value = "holiday.jpg";

            Func<string, string, AnalyzerOperator, AnalyzerYesNo> analyze = (name, expression, op) =>
                (AnalyzerYesNo)new AnalyzeVariable(name, expression, op) { VariableStore = variables }.Analyze();

            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "2 + 3", AnalyzerOperator.EqualTo));
            Assert.Equal(AnalyzerYesNo.No, analyze("Count", "5", AnalyzerOperator.NotEqual));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "4", AnalyzerOperator.GreaterThan));
            Assert.Equal(AnalyzerYesNo.No, analyze("Count", "5", AnalyzerOperator.LessThan));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "5", AnalyzerOperator.GreaterThanEqualTo));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Count", "[Count] * 2", AnalyzerOperator.LessThanEqualTo));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", "day", AnalyzerOperator.Contains));
            Assert.Equal(AnalyzerYesNo.No, analyze("Name", "day", AnalyzerOperator.NotContains));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", "holi", AnalyzerOperator.StartsWith));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", ".png", AnalyzerOperator.NotEndsWith));
            Assert.Equal(AnalyzerYesNo.No, analyze("Name", ".jpg", AnalyzerOperator.NotEndsWith));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", "x", AnalyzerOperator.NotStartsWith));
            Assert.Equal(AnalyzerYesNo.Yes, analyze("Name", ".jpg", AnalyzerOperator.EndsWith));

            Assert.Throws<AnalyzingException>(() => analyze("Missing", "1", AnalyzerOperator.EqualTo));
        }

        [Fact]
        public void Pause_StopsWhenAsked()
        {
            var pause = new Pause { Seconds = 30 };
            var messages = new List<string>();
            pause.InformationMessageChanged += (s, e) => messages.Add(e.Message);
            var worker = new Thread(pause.Apply);
            worker.Start();
            Thread.Sleep(200);
            pause.Stop();
            Assert.True(worker.Join(3000), "the pause did not stop");
            Assert.Equal("Finished pausing", messages[messages.Count - 1]);

            Assert.Throws<InvalidPropertyValueException>(() => pause.Seconds = 61);
        }
    }
}
