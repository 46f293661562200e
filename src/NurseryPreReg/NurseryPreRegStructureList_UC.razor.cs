/*
 * Keeps an ordered list of chosen structure ids, Value, bound two-way with a parent, and splits
 * StructuresAll into selected and unselected lists for display. OnParametersSet rebuilds both
 * lists from Value whenever parameters arrive. Add, remove, up/down and drag-and-drop edit Value
 * in place and send it back through ValueChanged. StartDrag stores the start position in
 * currentIndex, which Drop then reads.
 */
using System.Collections.Generic;
using System.Linq;
using AmiLite;
using AmiLite.HtmlOptions;
using MaliceLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using wMalice_Components.ListGroups;
using wPostGet_All;

namespace pelroLin.NurseryPreReg;
 
public partial class NurseryPreRegStructureList_UC
{
   [Inject] private IClientToApi    Api { get; set; }
   [Parameter]  public  int         MaxChoice { get; set; } = 99;
   [Parameter]  public  List<int>   Value { get; set; }
   [Parameter]  public  NurseryPreRegStructureJson[] StructuresAll { get; set; }
   private  List<NurseryPreRegStructureJson>  SelectedStructures { get; set; } = new List<NurseryPreRegStructureJson>();
   private  List<NurseryPreRegStructureJson>  UnselectedStructures { get; set; } = new List<NurseryPreRegStructureJson>();
   [Parameter] public  EventCallback<List<int>> ValueChanged { get; set; }

   private  string   dropClass = "";
   private  int      currentIndex;

   protected override void OnParametersSet()
   {
      if (Value == null)
      {
         UnselectedStructures = StructuresAll.ToList();
      }
      else 
      {
         // Join keeps Value's order, so the selected list follows the chosen ranking; ids with no
         // matching structure are left out.
         SelectedStructures = Value
                                 .Join(StructuresAll, v => v, s => s.Id, (v, s) => s )
                                 .ToList();
         UnselectedStructures = StructuresAll
                                 .Where(x => Value.Contains(x.Id) == false )
                                 .ToList();    
      }
   }

   private  void StartDrag(  NurseryPreRegStructureJson item)
   {
      currentIndex = Value.IndexOf(item.Id);
   }
   public void  OrderUp(int id)
   {
      int idValue = Value.Where(x => x == id).FirstOrDefault();
      int index = Value.IndexOf(idValue);
      if (index == 0)
      {
         return;
      }
      // Swaps the item with the one before it: Value [4,7,9] and OrderUp(7) gives index 1 and then
      // [7,4,9].
      int upIdValue = Value[index-1];
      Value[index-1] = idValue;
      Value[index]   = upIdValue;
      ValueChanged.InvokeAsync(Value);

   }
   public void  OrderDown(int id)
   {
      int idValue = Value.Where(x => x == id).FirstOrDefault();
      int index = Value.IndexOf(idValue);
      if (index == Value.Count-1)
      {
         return;
      }
      int downIdValue = Value[index+1];
      Value[index+1] = idValue;
      Value[index]   = downIdValue;
      ValueChanged.InvokeAsync(Value);

   }
   private  void Drop( NurseryPreRegStructureJson item)
   {
      if (item != null)
      {
         int index = Value.IndexOf(item.Id);
         // Moves the dragged id to the target's slot: Value [4,7,9], drag 4 (currentIndex 0) onto
         // 9 (index 2) removes it to get [7,9], then inserts it at 2 to get [7,9,4]. currentIndex
         // then follows the moved id.
         int val   = Value[currentIndex];
         Value.RemoveAt(currentIndex);
         Value.Insert(index, val);
         currentIndex = index;
         ValueChanged.InvokeAsync(Value);
      }
   }
   public void AddToSelected(int id)
   {
      // The limit counts SelectedStructures; at the limit a modal is shown and nothing is added.
      if (SelectedStructures.Count >= MaxChoice)
      {
         Api.ShowModal(new ApiMsg(WebColor.Danger, $"Vous ne pouvez pas sélectionner plus de {MaxChoice} choix.", "", "Choix des structures d'accueil"));
         return;
      }
      var structure = StructuresAll.Where(x => x.Id == id).FirstOrDefault();
      SelectedStructures.Add(structure);
      UnselectedStructures.Remove(structure);
      // Value is created on the first add when the parent passed null.
      Value ??= new List<int>();
      Value.Add(id);
      ValueChanged.InvokeAsync(Value);
   }
   public void RemoveFromSelected(int id)
   {
      var structure = StructuresAll.Where(x => x.Id == id).FirstOrDefault();
      SelectedStructures.Remove(structure);
      UnselectedStructures.Add(structure);
      Value.Remove(id);
      ValueChanged.InvokeAsync(Value);
   }
}
