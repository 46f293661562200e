/*
 * Blazor component logic for editing a family profile: responsible people and a possible conjoint
 * in Entities, children in Childs, and extra contacts in ContactList. On initialization it loads
 * the current user and the API parameters, wraps FamilyProfile in an EditContext whose field
 * changes are forwarded to the parent through OnProfileChanged, computes Home.Empty and sets the
 * contacts card visibility. The add, remove and fill helpers change the bound lists in place.
 * Dispose detaches the field-change handler.
 */
using AmiLite;
using AmiLite.Enums;
using AmiCommun;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using wMalice_Code;
using wMalice_Components.Cards;
using wPostGet_All;
using wMalice_Components;
using AmiLite.HtmlOptions;
using wPostGet_Manager;

namespace pelroLin.Profile;
public partial class FutureFamilyProfileUc
{
   [Inject]
   IClientToApiUser wUser { get; set; }

   [Inject]
   IwMaliceMemoryService wMemory { get; set; }

   /// <summary>
   /// Changed only through NeedShowContactsCard.
   /// </summary>
   private bool ShowContactsCard = false;

   private ApiUser User = new();

   [Parameter]
   public bool Manager { get; set; }

   [Parameter]
   public bool SessionDebug { get; set; }

   [Parameter]
   public bool HideUnborn { get; set; }

   [Parameter]
   public FamilyProfilesJson FamilyProfile { get; set; }

   [Parameter]
   public ObjetIdPlus[] Organismes { get; set; }

   [Parameter]
   public string CurrentSeasonText { get; set; }

   [Parameter]
   public string NextSeasonText { get; set; }

   [Parameter]
   public ObjetId[] ContactQualifs { get; set; }

   [Parameter]
   public EventCallback OnProfileChanged { get; set; }

   [Parameter]
   public EventCallback OnChangeEmail { get; set; }

   [Parameter]
   public EventCallback<string> OnAskToApi { get; set; }

   [Parameter]
   public EventCallback<FamilyProfile_ChildAndSeason> OnButtonSchoolsAndNeedsClick { get; set; }

   private EditContext editContext;

   private APIJson ApiParameters;

   protected override async Task OnInitializedAsync()
   {
      User = await wUser.UserGetAsync();

      ApiParameters = await wMemory.ApiParamsGetAsync();

      // FamilyProfile must already be set by the parent, since the EditContext is built on it.
      editContext = new EditContext(FamilyProfile);

      editContext.OnFieldChanged += EditContext_OnFieldChanged;

      // Empty is true only when every listed ShouldSerialize check is false and the first child
      // has no first name or name. This reads Childs[0], so Childs must hold at least one child.
      FamilyProfile.Home.Empty = !FamilyProfile.ShouldSerializeContactList() &&
         String.IsNullOrWhiteSpace(FamilyProfile.Childs[0].Firstname) &&
         String.IsNullOrWhiteSpace(FamilyProfile.Childs[0].Name) &&
         !FamilyProfile.ShouldSerializeQF() &&
         !FamilyProfile.ShouldSerializeQFDateD() &&
         !FamilyProfile.Home.ShouldSerializeMatricule() &&
         !FamilyProfile.Home.ShouldSerializeNoMatricule() &&
         !FamilyProfile.Home.ShouldSerializeNoMatriculeDate() &&
         !FamilyProfile.Home.ShouldSerializeNoMatriculeMotif() &&
         !FamilyProfile.Home.ShouldSerializeNoMatriculeWhy() &&
         !FamilyProfile.Home.ShouldSerializeSituation();

      // The contacts card starts visible only when the contact list has something to serialize.
      NeedShowContactsCard(FamilyProfile.ShouldSerializeContactList());

      base.OnInitialized();
   }

   public void Dispose()
   {
      // Removes the handler attached in OnInitializedAsync.
      editContext.OnFieldChanged -= EditContext_OnFieldChanged;
   }

   private async void EditContext_OnFieldChanged(object sender, FieldChangedEventArgs e)
   {
      // The returned task is discarded, so the handler does not wait for the parent's callback to
      // finish.
      _ = OnProfileChanged.InvokeAsync();
   }

   //---RESPONSABLE
   private void FillConjoint_Name()
   {
      // Index 0 is the main responsible person and index 1 the conjoint, so these copy helpers
      // need at least two entries.
      FamilyProfile.Entities[1].Name = FamilyProfile.Entities[0].Name;
   }

   private void FillConjoint_Address()
   {
      FamilyProfile.Entities[1].Address1 = FamilyProfile.Entities[0].Address1;
      FamilyProfile.Entities[1].Address2 = FamilyProfile.Entities[0].Address2;
      FamilyProfile.Entities[1].Address3 = FamilyProfile.Entities[0].Address3;
      FamilyProfile.Entities[1].CP_ = FamilyProfile.Entities[0].CP_;
      FamilyProfile.Entities[1].Town = FamilyProfile.Entities[0].Town;
   }

   private void FillConjoint_Phone()
   {
      FamilyProfile.Entities[1].Phone = FamilyProfile.Entities[0].Phone;
   }

   private void AddConjoint()
   {
      // Appends a new entry with the Conjoint role.
      FamilyProfile.Entities.Add(new FamilyProfile_RespConjJson() { Role = ForWho.Conjoint });
   }

   private void RemoveConjoint()
   {
      // Removes the last entry, which Last() throws on if the list is empty.
      FamilyProfile.Entities.Remove(FamilyProfile.Entities.Last());
   }

   //--ENFANTS
   private async Task AddChild()
   {
      // Each child gets its own short guid.
      var NewChild = new FamilyProfile_ChildJson() { ShortGuid = DateHours.CreateShortGuid() };
      // The current last child has its non-nullable values initialized before the new child is
      // appended after it; with an empty Childs list, [^1] throws.
      FamilyProfile.Childs[^1].InitNotNullableValues();

      FamilyProfile.Childs.Add(NewChild);
      StateHasChanged();

      //Attendre 7/10 ème seconde pour que le bouton ajouter enfant ne se déplace pas trop vite 
      //trop vite facilite les double clics sur le bouton ajouter enfant causant le double affichage du nouveau couple enfants/besoins
      await Task.Delay(700);
   }

   private void RemoveChild(FamilyProfile_ChildJson Child)
   {
      // Removes by reference; a child not in the list leaves it unchanged.
      FamilyProfile.Childs.Remove(Child);
   }

   //--CONTACTS
   private void AddContact()
   {
      // The card is shown first so the new contact is visible.
      NeedShowContactsCard(true);
      var New = new FamilyProfile_wContactJson() { ShortGuid = DateHours.CreateShortGuid() };

      FamilyProfile.ContactList.ContactList.Add(New);
   }

   private void ContactDel(int index)
   {
      FamilyProfile.ContactList.ContactList.RemoveAt(index);

      // For example, deleting index 0 from a one-contact list leaves a count of 0, which hides the
      // card.
      if (FamilyProfile.ContactList.ContactList.Count == 0)
         NeedShowContactsCard(false);

      StateHasChanged();
   }

   private void Profile_Child_OnClick_ButtonAskParentName(int index)
   {
      // index is one-based: index 1 targets Childs[0], which receives the name of the first
      // responsible person.
      this.FamilyProfile.Childs[index - 1].Name = FamilyProfile.Entities[0].Name;
   }

   private void NeedShowContactsCard(bool value)
   {
      ShowContactsCard = value;
   }
}
