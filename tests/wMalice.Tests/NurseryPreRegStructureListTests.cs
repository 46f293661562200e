/*
 * Exercises the structure choice list through StructureListPage, reading the chosen ids from its
 * Changed list. The four structures are two nurseries and two childminders, and Row finds a list
 * item by part of its name. One test ticks three choices, has a fourth refused through the global
 * modal, then moves one entry up and removes another; the other test drags the last choice onto
 * the first.
 */
using AmiLite.Enums;
using AngleSharp.Dom;
using Bunit;
using MaliceLite;
using Microsoft.Extensions.DependencyInjection;
using wPostGet_All;
using Xunit;

namespace wMalice.Tests;

public class NurseryPreRegStructureListTests : MaliceTestContext
{
   private static readonly NurseryPreRegStructureJson[] StructuresAll =
   [
      new() { Id = 11, Name = "Crèche Les Lutins" },
      new() { Id = 12, Name = "Crèche Les Loupiots" },
      new() { Id = 21, Name = "Mme Martin", StructureTown = "Rennes", Assmat = NonOui.Oui },
      new() { Id = 22, Name = "Mme Durand", StructureTown = "Vitré", Assmat = NonOui.Oui },
   ];

   private IRenderedComponent<StructureListPage> cut;
   /// <summary>
   /// Read from the rendered instance on each access, so it reflects the latest interaction.
   /// </summary>
   private List<int> changed => cut.Instance.Changed;

   private IElement Row(string name) => cut.FindAll("li").First(li => li.TextContent.Contains(name));

   private void RenderList(List<int> value) =>
      cut = Render<StructureListPage>(p => p.Add(x => x.StructuresAll, StructuresAll).Add(x => x.Value, value));

   [Fact]
   public void Tick_Reorder_Remove_GivesIdsInOrder_AndMaxChoiceShowsModal()
   {
      RenderList(new List<int>());
      // Ticks are kept in click order, giving 11, 21, 12.
      foreach (var name in new[] { "Lutins", "Martin", "Loupiots" }) Row(name).QuerySelector("input").Click();
      Assert.Equal([11, 21, 12], changed);

      // A fourth tick is refused: the global modal shows the three-choice limit and the list stays
      // unchanged.
      Row("Durand").QuerySelector("input").Click();
      var modal = Services.GetRequiredService<IClientToApi>().GlobalModal;
      Assert.Equal(ModalClass.ApiDisplayType.Modal, modal.Display);
      Assert.Equal("Vous ne pouvez pas sélectionner plus de 3 choix.", modal.Msg);
      Assert.Equal([11, 21, 12], changed);

      // The up chevron moves an entry one place up, 11, 21, 12 becoming 11, 12, 21; removing the
      // first then leaves 12, 21.
      Row("Loupiots").QuerySelector(".fa-chevron-up").ParentElement.Click();
      Assert.Equal([11, 12, 21], changed);
      Row("Lutins").QuerySelector(".fa-times").ParentElement.Click();
      Assert.Equal([12, 21], changed);
      Assert.Equal(["Crèche Les Loupiots", "Mme Martin"], cut.FindAll(".dropzone li").Select(li => li.TextContent.Split('(')[0].Trim()));
   }

   [Fact]
   public void DragLastOntoFirst_MovesItFirst()
   {
      RenderList([11, 21, 22]);

      // A drag event on the source row followed by a drop on the target puts the dragged id first:
      // 11, 21, 22 becomes 22, 11, 21.
      Row("Durand").TriggerEvent("ondrag", new Microsoft.AspNetCore.Components.Web.DragEventArgs());
      Row("Lutins").Drop();

      Assert.Equal([22, 11, 21], changed);
   }
}
