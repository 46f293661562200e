/*
 * Renders a childminder's profile edit form inside a card and keeps the bound Model in step with
 * what the user types. At initialisation the component loads the current user and the API
 * parameters, builds an EditContext around Model, and passes each field-change notification on to
 * the parent through OnProfileChanged. The render tree is built by hand: BuildRenderTree wraps
 * RenderForm in an EditForm, and RenderContent lays out the fields with small helpers that each
 * use a fixed block of sequence numbers. Three address search boxes query a public address-search
 * API as the user types, list the returned suggestions, and split a chosen suggestion back into
 * address, postcode and town on Model.
 */
using AmiLite;
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using MaliceLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using System.Net.Http.Json;
using wMalice_Components;
using wMalice_Components.Binding;
using wMalice_Components.Cards;
using wMalice_Code;
using wPostGet_All;

namespace pelroLin.Profile;

/// <summary>
/// Blazor component with no markup file, so all of its output comes from the hand-written
/// BuildRenderTree and its helpers below.
/// </summary>
public class ChildminderProfileUc : ComponentBase
{
   [Inject] private IClientToApiUser wUser { get; set; } = null!;
   [Inject] private IwMaliceMemoryService wMemory { get; set; } = null!;
   [Inject] private HttpClient _http { get; set; } = null!;

   [Parameter] public bool Manager { get; set; }
   [Parameter] public bool SessionDebug { get; set; }
   /// <summary>
   /// Edited in place: every setter passed to BindValue writes straight into this object, so the
   /// parent's instance changes as the user types.
   /// </summary>
   [Parameter] public ChildminderProfileJson Model { get; set; } = null!;
   /// <summary>
   /// Raised with no payload whenever the EditContext reports a field change, so the parent has to
   /// read Model to learn what changed.
   /// </summary>
   [Parameter] public EventCallback OnProfileChanged { get; set; }

   /// <summary>
   /// Filled in OnInitializedAsync.
   /// </summary>
   private ApiUser User = null!;
   private EditContext editContext = null!;
   /// <summary>
   /// Loaded from the memory service in OnInitializedAsync.
   /// </summary>
   private APIJson ApiParameters = null!;

   /// <summary>
   /// Inline SVG magnifier that AddSearch passes as ChildContent to each search box.
   /// </summary>
   private const string SearchIcon = "<svg width=\"1em\" height=\"1em\" viewBox=\"0 0 16 16\" class=\"bi bi-search\" fill=\"currentColor\" xmlns=\"http://www.w3.org/2000/svg\"><path fill-rule=\"evenodd\" d=\"M10.442 10.442a1 1 0 0 1 1.415 0l3.85 3.85a1 1 0 0 1-1.414 1.415l-3.85-3.85a1 1 0 0 1 0-1.415z\"></path>\r\n               <path fill-rule=\"evenodd\" d=\"M6.5 12a5.5 5.5 0 1 0 0-11 5.5 5.5 0 0 0 0 11zM13 6.5a6.5 6.5 0 1 1-13 0 6.5 6.5 0 0 1 13 0z\"></path></svg>";

   /// <summary>
   /// Wraps Model in a new EditContext and subscribes to its field changes, so the form edits the
   /// same Model instance the parent passed in.
   /// </summary>
   protected override async Task OnInitializedAsync()
   {
      User = await wUser.UserGetAsync();
      ApiParameters = await wMemory.ApiParamsGetAsync();
      editContext = new EditContext(Model);

      // Dispose removes this subscription.
      editContext.OnFieldChanged += EditContext_OnFieldChanged;

      base.OnInitialized();
   }

   /// <summary>
   /// Called for every field change on the EditContext. The sender and event arguments are ignored,
   /// and the parent callback is started without being awaited.
   /// </summary>
   private async void EditContext_OnFieldChanged(object? sender, FieldChangedEventArgs e)
   {
      OnProfileChanged.InvokeAsync();
   }

   /// <summary>
   /// Suggestions for the street-address search box, each shaped as "name - postcode - city".
   /// </summary>
   private List<string> ListAddr = new();
   /// <summary>
   /// Fills ListAddr from the address API once the trimmed input reaches three characters. Shorter
   /// or blank input, or a response that is not a success, leaves the previous list as it was.
   /// </summary>
   private async Task Fill_Town_By_Search(string value)
   {
      if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 3)
      {
         // The text is URL-escaped before it is added to the query, and the API is asked for at
         // most five results.
         var response = await _http.GetAsync("https://api-adresse.data.gouv.fr/search/?q= " + Uri.EscapeDataString(value) + "&limit=5");
         if (!response.IsSuccessStatusCode) return;
         var content = await response.Content.ReadFromJsonAsync<Gouv_Addr>();
         // Suggestions are sorted by the API's relevance score, best first. Distinct then drops
         // any that format to the same text, so the list can hold fewer than five entries.
         ListAddr = content!.features
            .OrderByDescending(x => x.properties.score)
            .Select(x => $"{x.properties.name} - {x.properties.postcode} - {x.properties.city}")
            .Distinct()
            .ToList();
      }
   }

   /// <summary>
   /// Relies on the three-part shape built in Fill_Town_By_Search. For example, "3 Rue Haute -
   /// 69001 - Lyon" gives Address1 "3 Rue Haute", CP_ "69001" and Town "Lyon".
   /// </summary>
   private void Dropdown_Addr1_Onclick(string value)
   {
      var s = value.Split(" - ", StringSplitOptions.RemoveEmptyEntries);
      Model.Address1 = s[0];
      Model.CP_ = s[1];
      Model.Town = s[2];
      // Clearing the list closes the suggestion dropdown, and StateHasChanged re-renders it with
      // the new Model values.
      ListAddr = new();
      StateHasChanged();
   }

   //
   // Ville ou CP :
   //
   private List<string> ListCP = new();
   /// <summary>
   /// Works like Fill_Town_By_Search but formats each suggestion as "city - postcode" for the
   /// postcode box.
   /// </summary>
   private async Task Fill_Town_By_Search_CP(string value)
   {
      if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 3)
      {
         var response = await _http.GetAsync("https://api-adresse.data.gouv.fr/search/?q= " + Uri.EscapeDataString(value) + "&limit=5");
         if (!response.IsSuccessStatusCode) return;
         var content = await response.Content.ReadFromJsonAsync<Gouv_Addr>();
         ListCP = content!.features
            .OrderByDescending(x => x.properties.score)
            .Select(x => $"{x.properties.city} - {x.properties.postcode}")
            .Distinct()
            .ToList();
      }
   }
   /// <summary>
   /// Selection handler for the town box. "Lyon - 69001" sets Town to "Lyon" and CP_ to "69001",
   /// then clears ListTown.
   /// </summary>
   private void Dropdown_City_Onclick(string value)
   {
      var s = value.Split(" - ", StringSplitOptions.RemoveEmptyEntries);
      Model.Town = s[0];
      Model.CP_ = s[1];
      ListTown = new();
      StateHasChanged();
   }

   /// <summary>
   /// Suggestions for the town search box, in the same "city - postcode" shape as ListCP.
   /// </summary>
   private List<string> ListTown = new();
   /// <summary>
   /// Same query and ordering as Fill_Town_By_Search_CP, but it writes to ListTown so that the
   /// postcode and town dropdowns stay separate.
   /// </summary>
   private async Task Fill_Town_By_Search_City(string value)
   {
      if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 3)
      {
         var response = await _http.GetAsync("https://api-adresse.data.gouv.fr/search/?q= " + Uri.EscapeDataString(value) + "&limit=5");
         if (!response.IsSuccessStatusCode) return;
         var content = await response.Content.ReadFromJsonAsync<Gouv_Addr>();
         ListTown = content!.features
            .OrderByDescending(x => x.properties.score)
            .Select(x => $"{x.properties.city} - {x.properties.postcode}")
            .Distinct()
            .ToList();
      }
   }
   /// <summary>
   /// Selection handler for the postcode box. It splits on " - " the same way Dropdown_City_Onclick
   /// does, but clears ListCP instead.
   /// </summary>
   private void Dropdown_CP_Onclick(string value)
   {
      var s = value.Split(" - ", StringSplitOptions.RemoveEmptyEntries);
      Model.Town = s[0];
      Model.CP_ = s[1];
      ListCP = new();
      StateHasChanged();
   }


   /// <summary>
   /// Detaches the handler added in OnInitializedAsync.
   /// </summary>
   public void Dispose()
   {
      editContext.OnFieldChanged -= EditContext_OnFieldChanged;
   }

   protected override void BuildRenderTree(RenderTreeBuilder builder)
   {
      builder.OpenComponent<EditForm>(0);
      builder.AddAttribute(1, "EditContext", editContext);
      // The EditContext argument given to the child content is not used. The form always renders
      // from this component's own fields.
      builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(context => RenderForm));
      builder.CloseComponent();
   }

   /// <summary>
   /// Places the header and the body in a light-coloured Card, followed by a line break.
   /// </summary>
   private void RenderForm(RenderTreeBuilder builder)
   {
      builder.OpenComponent<Card>(0);
      builder.AddAttribute(1, "Card_Color", WebColor.Light);
      builder.AddAttribute(2, "Card_Header", (RenderFragment)RenderHeader);
      builder.AddAttribute(3, "Card_Content", (RenderFragment)RenderContent);
      builder.CloseComponent();
      builder.AddMarkupContent(4, "<br>");
   }

   private void RenderHeader(RenderTreeBuilder builder)
   {
      builder.AddMarkupContent(0, "<div class=\"d-flex justify-content-between\"><label class=\"text-white fs-5\">Assistant(e) maternel(le)</label>\r\n            <i class=\"fas fa-baby text-white fs-3 my-auto\"></i></div>");
   }

   /// <summary>
   /// Builds the form body. Each helper uses a fixed block of sequence numbers, which is why the
   /// numbers jump after each call: BindValue at 9 uses 9 to 11, so the next number is 12.
   /// </summary>
   private void RenderContent(RenderTreeBuilder builder)
   {
      builder.AddMarkupContent(0, "<b class=\"text-primary\">Votre identité :</b>");
      builder.OpenElement(1, "div");
      builder.AddAttribute(2, "class", "row");
      builder.OpenElement(3, "div");
      builder.AddAttribute(4, "class", "col-md-6 mt-2");
      builder.OpenComponent<TextBoxFor>(5);
      builder.AddAttribute(6, "Id", "Profile_EntityName");
      builder.AddAttribute(7, "Label", "Nom");
      builder.AddAttribute(8, "Size", WebSize.Small);
      BindValue(builder, 9, Model.Name, v => Model.Name = v, () => Model.Name);
      builder.CloseComponent();
      builder.AddMarkupContent(12, "<br>");
      builder.CloseElement();
      builder.OpenElement(13, "div");
      builder.AddAttribute(14, "class", "col-md-6 mt-2");
      builder.OpenComponent<TextBoxFor>(15);
      builder.AddAttribute(16, "Id", "Profile_EntityFirstname");
      builder.AddAttribute(17, "Label", "Prénom");
      builder.AddAttribute(18, "Size", WebSize.Small);
      BindValue(builder, 19, Model.Firstname, v => Model.Firstname = v, () => Model.Firstname);
      builder.CloseComponent();
      builder.CloseElement();
      builder.CloseElement();

      builder.OpenElement(22, "div");
      builder.AddAttribute(23, "class", "row");
      builder.OpenElement(24, "div");
      builder.AddAttribute(25, "class", "col-md-6 mt-2");
      builder.OpenComponent<DropdownEnumFor<Gender>>(26);
      builder.AddAttribute(27, "Label", "Genre");
      BindValue(builder, 28, Model.Gender, v => Model.Gender = v, () => Model.Gender);
      builder.CloseComponent();
      builder.CloseElement();
      builder.OpenElement(31, "div");
      builder.AddAttribute(32, "class", "col-md-6 mt-2");
      builder.OpenComponent<DateTimeFor>(33);
      builder.AddAttribute(34, "Id", "Profile_EntityBirthDate");
      builder.AddAttribute(35, "Label", "Date de naissance");
      BindValue(builder, 36, Model.BirthDate, v => Model.BirthDate = v, () => Model.BirthDate);
      builder.CloseComponent();
      builder.CloseElement();
      builder.CloseElement();

      // AddSearch at 39 uses 39 to 48, so the next component starts at 49. Only this search box is
      // given a bottom margin.
      AddSearch(builder, 39, "Adresse", ListAddr, Fill_Town_By_Search, Dropdown_Addr1_Onclick, 1, Model.Address1, v => Model.Address1 = v, () => Model.Address1);

      builder.OpenComponent<TextBoxFor>(49);
      builder.AddAttribute(50, "Label", "Adresse : compléments");
      builder.AddAttribute(51, "Margin_bottom", 1);
      builder.AddAttribute(52, "Margin_top", 0);
      BindValue(builder, 53, Model.Address2, v => Model.Address2 = v, () => Model.Address2);
      builder.CloseComponent();

      builder.OpenElement(56, "div");
      builder.AddAttribute(57, "class", "row mt-2");
      builder.OpenElement(58, "div");
      builder.AddAttribute(59, "class", "col-sm-4 pr-sm-0");
      // AddSearch at 60 uses 60 to 69, so the next element starts at 70.
      AddSearch(builder, 60, "Code postal", ListCP, Fill_Town_By_Search_CP, Dropdown_CP_Onclick, null, Model.CP_, v => Model.CP_ = v, () => Model.CP_);
      builder.CloseElement();
      builder.OpenElement(70, "div");
      builder.AddAttribute(71, "class", "col-sm-8 pl-sm-0");
      AddSearch(builder, 72, "Ville", ListTown, Fill_Town_By_Search_City, Dropdown_City_Onclick, null, Model.Town, v => Model.Town = v, () => Model.Town);
      builder.CloseElement();
      builder.CloseElement();

      builder.OpenElement(82, "div");
      builder.AddAttribute(83, "class", "row");
      builder.OpenElement(84, "div");
      builder.AddAttribute(85, "class", "col-lg-6 mb-2");
      builder.OpenComponent<TextBoxFor>(86);
      builder.AddAttribute(87, "Id", "Phone");
      builder.AddAttribute(88, "Label", "Téléphone 1");
      BindValue(builder, 89, Model.PhoneStr, v => Model.PhoneStr = v, () => Model.PhoneStr);
      builder.CloseComponent();
      builder.CloseElement();
      builder.OpenElement(92, "div");
      builder.AddAttribute(93, "class", "col-lg-6 mb-2");
      builder.OpenComponent<TextBoxFor>(94);
      builder.AddAttribute(95, "Id", "Phone2");
      builder.AddAttribute(96, "Label", "Téléphone 2");
      BindValue(builder, 97, Model.Phone2Str, v => Model.Phone2Str = v, () => Model.Phone2Str);
      builder.CloseComponent();
      builder.CloseElement();
      builder.CloseElement();

      builder.OpenElement(100, "div");
      builder.AddAttribute(101, "class", "row");
      builder.OpenElement(102, "div");
      builder.AddAttribute(103, "class", "col-lg-6 mb-2");
      builder.OpenComponent<TextBoxFor>(104);
      builder.AddAttribute(105, "Id", "Mail");
      builder.AddAttribute(106, "Label", "Mail");
      // The mail address is shown read-only, although it is still bound to Model.Mail.
      builder.AddAttribute(107, "ReadOnly", true);
      builder.AddAttribute(108, "Size", WebSize.Small);
      BindValue(builder, 109, Model.Mail, v => Model.Mail = v, () => Model.Mail);
      builder.CloseComponent();
      builder.CloseElement();
      builder.OpenElement(112, "div");
      builder.AddAttribute(113, "class", "col-lg-6 my-2 d-flex");
      builder.AddMarkupContent(114, "\r\n               SMS : ");
      builder.OpenElement(115, "div");
      builder.AddAttribute(116, "class", "d-flex ps-2");
      builder.AddMarkupContent(117, "<span>NON</span>");
      // AddSwitch at 118 uses 118 to 123, so the following markup is at 124.
      AddSwitch(builder, 118, "sms", Model.SMS, v => Model.SMS = v, () => Model.SMS);
      builder.AddMarkupContent(124, "<span>OUI</span>");
      builder.CloseElement();
      builder.CloseElement();
      builder.CloseElement();

      builder.AddMarkupContent(125, "<hr>");
      builder.OpenElement(126, "div");
      builder.AddAttribute(127, "class", "row m-0 p-0");
      builder.AddMarkupContent(128, "<div class=\"col-lg-auto ms-0 ps-0\"><b class=\"text-primary\">Votre agrément :</b></div>");
      builder.OpenElement(129, "div");
      builder.AddAttribute(130, "class", "col-lg-auto d-flex ps-2");
      builder.AddMarkupContent(131, "<span>En cours</span>");
      AddSwitch(builder, 132, "agrprogress", Model.AgreementOk, v => Model.AgreementOk = v, () => Model.AgreementOk);
      builder.AddMarkupContent(138, "<span>Obtenu</span>");
      builder.CloseElement();
      builder.CloseElement();
      // The agreement number, the number of children and the workplace only render once the
      // agreement switch is set to Oui. Turning the switch back hides them but does not clear
      // their values on Model.
      if (Model.AgreementOk == NonOui.Oui)
      {
         builder.OpenElement(139, "div");
         builder.AddAttribute(140, "class", "row mt-2");
         builder.OpenElement(141, "div");
         builder.AddAttribute(142, "class", "col-lg-auto mb-2 d-flex");
         builder.AddMarkupContent(143, "<b class=\"mt-2 me-2\">Numéro&nbsp;:</b> ");
         builder.OpenComponent<TextBoxFor>(144);
         builder.AddAttribute(145, "Id", "agrnb");
         builder.AddAttribute(146, "Label", "Numéro d'agrément");
         builder.AddAttribute(147, "Size", WebSize.Small);
         BindValue(builder, 148, Model.AgreementNb, v => Model.AgreementNb = v, () => Model.AgreementNb);
         builder.CloseComponent();
         builder.CloseElement();
         builder.OpenElement(151, "div");
         builder.AddAttribute(152, "class", "col-lg-auto mb-2 d-flex");
         builder.AddMarkupContent(153, "<span class=\"mt-2 me-2\">pour</span>");
         builder.OpenComponent<InputNumberFor>(154);
         builder.AddAttribute(155, "Id", "agr");
         builder.AddAttribute(156, "Size", WebSize.Small);
         BindValue(builder, 157, Model.Agreement, v => Model.Agreement = v, () => Model.Agreement);
         builder.CloseComponent();
         builder.AddMarkupContent(160, "<span class=\"mt-2 ms-2\">enfants</span>");
         builder.CloseElement();
         builder.CloseElement();
         builder.OpenElement(161, "div");
         builder.AddAttribute(162, "class", "row");
         builder.OpenElement(163, "div");
         builder.AddAttribute(164, "class", "col-lg-auto my-2 d-flex");
         builder.AddMarkupContent(165, "<b>Lieu d'exercice :</b> ");
         builder.OpenElement(166, "div");
         builder.AddAttribute(167, "class", "d-flex ps-2");
         builder.AddMarkupContent(168, "<span>A la maison</span>");
         // The NonOui switch sits between the labels "A la maison" and "Chez les parents", so its
         // value is the choice between those two workplaces.
         AddSwitch(builder, 169, "workplace", Model.WorkPlace0Home1Parent, v => Model.WorkPlace0Home1Parent = v, () => Model.WorkPlace0Home1Parent);
         builder.AddMarkupContent(175, "<span>Chez les parents</span>");
         builder.CloseElement();
         builder.CloseElement();
         builder.CloseElement();
      }
      builder.AddMarkupContent(176, "<hr>");
      builder.AddMarkupContent(177, "<b class=\"text-primary\">Acceptez-vous les accueils suivants :</b>");
      // Each AddAcceptRow uses 13 sequence numbers, so the rows start at 178, 191, 204, 217 and
      // 230.
      AddAcceptRow(builder, 178, "Périscolaire", "peri", Model.Perisco, v => Model.Perisco = v, () => Model.Perisco);
      AddAcceptRow(builder, 191, "Horaires atypiques", "aty", Model.AtypicalHours, v => Model.AtypicalHours = v, () => Model.AtypicalHours);
      AddAcceptRow(builder, 204, "Accueils d'urgence", "emer", Model.Emergency, v => Model.Emergency = v, () => Model.Emergency);
      AddAcceptRow(builder, 217, "Enfant handicapé", "hand", Model.Handicap, v => Model.Handicap = v, () => Model.Handicap);
      AddAcceptRow(builder, 230, "Temps partiel", "partial", Model.PartialTime, v => Model.PartialTime = v, () => Model.PartialTime);
   }

   /// <summary>
   /// Adds the three attributes a two-way binding needs on the open component: the current value, a
   /// callback that runs the setter, and an expression that names the bound member. It uses seq,
   /// seq+1 and seq+2.
   /// </summary>
   private void BindValue<T>(RenderTreeBuilder builder, int seq, T value, Action<T> setter, Expression<Func<T>> expression)
   {
      builder.AddAttribute(seq, "Value", value);
      // Creating the callback with this component as receiver makes Blazor re-render this
      // component after each setter call.
      builder.AddAttribute(seq + 1, "ValueChanged", EventCallback.Factory.Create<T>(this, setter));
      builder.AddAttribute(seq + 2, "ValueExpression", expression);
   }

   /// <summary>
   /// Adds a SearchFor component with a suggestion list, an input callback and a selection
   /// callback, bound to a string member of Model. It uses seq to seq+9.
   /// </summary>
   private void AddSearch(RenderTreeBuilder builder, int seq, string label, List<string> list, Func<string, Task> onInput, Action<string> onClick, int? marginBottom, string value, Action<string> setter, Expression<Func<string>> expression)
   {
      builder.OpenComponent<SearchFor>(seq);
      builder.AddAttribute(seq + 1, "Label", label);
      builder.AddAttribute(seq + 2, "List_Dropdown", list);
      builder.AddAttribute(seq + 3, "Callback_Oniput", EventCallback.Factory.Create<string>(this, onInput));
      builder.AddAttribute(seq + 4, "Callback_Onclick_Dropdown", EventCallback.Factory.Create<string>(this, onClick));
      // When marginBottom is null, seq+5 is skipped and the component's own default margin
      // applies.
      if (marginBottom.HasValue)
         builder.AddAttribute(seq + 5, "Margin_bottom", marginBottom.Value);
      // The binding takes seq+6 to seq+8, so the icon content goes at seq+9.
      BindValue(builder, seq + 6, value, setter, expression);
      builder.AddAttribute(seq + 9, "ChildContent", (RenderFragment)(b => b.AddMarkupContent(0, SearchIcon)));
      builder.CloseComponent();
   }

   /// <summary>
   /// Adds a light-background NonOui switch bound to a Model member. It uses seq to seq+5, of which
   /// BindValue takes seq+3 to seq+5.
   /// </summary>
   private void AddSwitch(RenderTreeBuilder builder, int seq, string id, NonOui value, Action<NonOui> setter, Expression<Func<NonOui>> expression)
   {
      builder.OpenComponent<SwitchEnumFor>(seq);
      builder.AddAttribute(seq + 1, "Id", id);
      builder.AddAttribute(seq + 2, "BGColor", WebColor.Light);
      BindValue(builder, seq + 3, value, setter, expression);
      builder.CloseComponent();
   }

   /// <summary>
   /// Renders a bold label followed by a NON/OUI switch on one row. It uses seq to seq+12, with the
   /// switch taking seq+6 to seq+11.
   /// </summary>
   private void AddAcceptRow(RenderTreeBuilder builder, int seq, string label, string id, NonOui value, Action<NonOui> setter, Expression<Func<NonOui>> expression)
   {
      builder.OpenElement(seq, "div");
      builder.AddAttribute(seq + 1, "class", "d-flex mt-2");
      // The label is added as raw markup, so any HTML in it is rendered and not escaped.
      builder.AddMarkupContent(seq + 2, $"<b>{label} :</b> ");
      builder.OpenElement(seq + 3, "div");
      builder.AddAttribute(seq + 4, "class", "d-flex ms-2");
      builder.AddMarkupContent(seq + 5, "<span>NON</span>");
      AddSwitch(builder, seq + 6, id, value, setter, expression);
      builder.AddMarkupContent(seq + 12, "<span>OUI</span>");
      builder.CloseElement();
      builder.CloseElement();
   }
}
