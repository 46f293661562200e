/*
 * Renders an editable profile form for one person, with every field bound to a property of Model
 * through a Value, ValueChanged and ValueExpression triple, so each edit is written into Model as
 * soon as the input component reports it. The Address1, CP_ and Town fields are search boxes:
 * typing at least three non-blank characters sends a query to a public address search service
 * through the injected HttpClient and fills ListAddr, ListCP or ListTown with " - "-joined
 * suggestions. Picking a suggestion splits it back into Model fields and empties the list it came
 * from. The TypeInference helpers open DropdownEnumFor<TItem> for the enum dropdowns, so TItem is
 * fixed by the arguments passed. Model.FromFranceConnect and FranceConnectWithLimitScopes lock
 * some identity fields, IsConjoint adds icons that signal the parent through callbacks, and
 * ShowDeleteButton adds a delete button.
 */
#pragma warning disable 1591

namespace __Blazor.pelroLin.Profile.Profile_EntityUc
{
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Linq;
  using global::System.Threading.Tasks;
  using global::Microsoft.AspNetCore.Components;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using pelroLin;
using wMalice_Components;
using MaliceLite;
using AmiLite;
using AmiCommun;
using wPostGet_All;
using System.Net.Http.Json;
using AmiLite.Enums;
using wMalice_Components.Binding;
  /// <summary>
  /// Static helpers that each open one DropdownEnumFor&lt;TItem&gt; and add its attributes. Because
  /// TItem appears in the Value, ValueChanged and ValueExpression parameters, the caller names the
  /// enum type once and every attribute value must agree with it. Each pair of parameters is a
  /// sequence number followed by the value stored under it.
  /// </summary>
  public class TypeInference
  {
    /// <summary>
    /// Variant with Label plus the three binding attributes; BuildRenderTree uses it for the
    /// Quality dropdown. The struct, Enum constraint rejects any TItem that is not an enum type at
    /// compile time.
    /// </summary>
    public static void CreateDropdownEnumFor_0<TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TItem __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TItem> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TItem>> __arg3)
      where TItem : struct, global::System.Enum
    {
      // seq numbers the component frame itself, and each __seqN numbers one attribute. The caller
      // passes the same constants on every render, which lets the renderer match this component
      // with its previous state.
      __builder.OpenComponent<wMalice_Components.Binding.DropdownEnumFor<TItem>>(seq);
      // TypeCheck returns its argument unchanged. It only pins the static type, so a value of the
      // wrong type fails to build rather than failing when the component receives its parameters.
      __builder.AddAttribute(__seq0, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(__arg0));
      // Value, ValueChanged and ValueExpression together form a two-way binding. The component
      // shows Value, reports edits through ValueChanged, and uses the expression to identify which
      // model member it edits.
      __builder.AddAttribute(__seq1, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TItem>(__arg1));
      __builder.AddAttribute(__seq2, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<TItem>>(__arg2));
      __builder.AddAttribute(__seq3, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<TItem>>>(__arg3));
      // Closes the frame opened above; the attributes added between OpenComponent and
      // CloseComponent become the component's parameters.
      __builder.CloseComponent();
    }
    /// <summary>
    /// Variant for the Gender dropdown. It adds a Disabled flag and a ChildContent fragment, which
    /// BuildRenderTree uses to place an info tooltip inside the dropdown.
    /// </summary>
    public static void CreateDropdownEnumFor_1<TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, TItem __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TItem> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TItem>> __arg4, int __seq5, global::Microsoft.AspNetCore.Components.RenderFragment __arg5)
      where TItem : struct, global::System.Enum
    {
      // Same component type as the other variants; only the set of attributes differs.
      __builder.OpenComponent<wMalice_Components.Binding.DropdownEnumFor<TItem>>(seq);
      __builder.AddAttribute(__seq0, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(__arg0));
      // Disabled sits between Label and Value because the attributes are added in the ascending
      // order of the sequence numbers the caller passes.
      __builder.AddAttribute(__seq1, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(__arg1));
      __builder.AddAttribute(__seq2, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TItem>(__arg2));
      __builder.AddAttribute(__seq3, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<TItem>>(__arg3));
      __builder.AddAttribute(__seq4, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<TItem>>>(__arg4));
      // ChildContent is a fragment the component renders itself. The fragment BuildRenderTree
      // passes writes nothing when its condition is false, which leaves the slot empty.
      __builder.AddAttribute(__seq5, "ChildContent", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.RenderFragment>(__arg5));
      __builder.CloseComponent();
    }
    /// <summary>
    /// Variant for the CatSocPro dropdown. The extra EnumName attribute is typed object, so any
    /// value passes the type check; the caller passes the string "Enums.CatSocPro".
    /// </summary>
    public static void CreateDropdownEnumFor_2<TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.String __arg1, int __seq2, TItem __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TItem> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TItem>> __arg4)
      where TItem : struct, global::System.Enum
    {
      __builder.OpenComponent<wMalice_Components.Binding.DropdownEnumFor<TItem>>(seq);
      // EnumName comes first because the caller gives it the lowest attribute sequence number.
      __builder.AddAttribute(__seq0, "EnumName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Object>(__arg0));
      __builder.AddAttribute(__seq1, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(__arg1));
      __builder.AddAttribute(__seq2, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TItem>(__arg2));
      __builder.AddAttribute(__seq3, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<TItem>>(__arg3));
      __builder.AddAttribute(__seq4, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<TItem>>>(__arg4));
      // Closes the DropdownEnumFor frame; this variant has no ChildContent.
      __builder.CloseComponent();
    }
  }
}
namespace pelroLin.Profile
{
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Linq;
  using global::System.Threading.Tasks;
  using global::Microsoft.AspNetCore.Components;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using pelroLin;
using wMalice_Components;
using MaliceLite;
using AmiLite;
using AmiCommun;
using wPostGet_All;
using System.Net.Http.Json;
using AmiLite.Enums;
using wMalice_Components.Binding;
using pelroLin.Profile;
using AmiLite.HtmlOptions;
  /// <summary>
  /// Profile editor component. It owns only the three suggestion lists. Every field value lives on
  /// Model and is changed in place by the bindings. Actions that go beyond this form, such as the
  /// name, address and phone icons, the mail edit icon and delete, are passed up to the parent
  /// through EventCallback parameters.
  /// </summary>
  public class Profile_EntityUc : ComponentBase
  {
    /// <summary>
    /// Suggestions for the Address1 search box, each in the form "name - postcode - city".
    /// Fill_Town_By_Search replaces the list and Dropdown_Addr1_Onclick empties it.
    /// </summary>
    private List<string> ListAddr = new List<string>();
    /// <summary>
    /// Suggestions for the CP_ search box, each in the form "city - postcode".
    /// Fill_Town_By_Search_CP fills the list and Dropdown_CP_Onclick empties it.
    /// </summary>
    private List<string> ListCP = new List<string>();
    /// <summary>
    /// Suggestions for the Town search box, in the same "city - postcode" form.
    /// Fill_Town_By_Search_City fills the list and Dropdown_City_Onclick empties it.
    /// </summary>
    private List<string> ListTown = new List<string>();

    /// <summary>
    /// Supplied by dependency injection; all three search methods send their address queries
    /// through it.
    /// </summary>
    [Inject] HttpClient _http { get; set; }
    
    /// <summary>
    /// The record every field reads and writes. BuildRenderTree dereferences it from the first
    /// element onward, so the parent must set it before the first render.
    /// </summary>
    [Parameter] public FamilyProfile_RespConjJson Model { get; set; }
    /// <summary>
    /// When true, the name, address and first phone fields show icons that invoke the matching
    /// OnFillConjoint callback, and the mail field shows no icon at all.
    /// </summary>
    [Parameter] public bool IsConjoint { get; set; }
    /// <summary>
    /// When true, an outlined delete button that invokes Onclick_Delete is added after the last
    /// field.
    /// </summary>
    [Parameter] public bool ShowDeleteButton { get; set; }

    /// <summary>
    /// Inserted into element ids such as "Profile_Entity" + Id + "Name". Two instances on one page
    /// need different values to get distinct ids.
    /// </summary>
    [Parameter] public string Id {get;set;}
    [Parameter] public string CurrentLogin { get; set; }
    /// <summary>
    /// Invoked by the mail field's edit icon, which is clickable only when IsConjoint is false and
    /// Model.Id is not 0.
    /// </summary>
    [Parameter] public EventCallback OnChangeEmail { get; set; }
    /// <summary>
    /// Invoked by the download icon beside the name when IsConjoint is true. No data is passed with
    /// it; whatever changes comes from the handler the parent supplies.
    /// </summary>
    [Parameter] public EventCallback OnFillConjointName { get; set; }
    /// <summary>
    /// Invoked the same way by the download icon in the address search box.
    /// </summary>
    [Parameter] public EventCallback OnFillConjointAddress { get; set; }
    /// <summary>
    /// Invoked the same way by the icon button inside the first phone field.
    /// </summary>
    [Parameter] public EventCallback OnFillConjointPhoneStr { get; set; }
    /// <summary>
    /// Bound to the delete button that is rendered when ShowDeleteButton is true.
    /// </summary>
    [Parameter] public EventCallback Onclick_Delete {get;set;}
    /// <summary>
    /// Handler for typing in the Address1 search box. Input that is null, blank or shorter than
    /// three characters after trimming is ignored, and ListAddr stays as it was. Any other input
    /// sends a request to the address service and replaces ListAddr with the results. Because the
    /// callback is created with this component as receiver, the component re-renders once the task
    /// completes, which shows the new list.
    /// </summary>
    private async Task Fill_Town_By_Search(string value)
    {
        // For example, "  ab " trims to "ab", which has length 2, so no request is sent; "abc"
        // passes the check.
        if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 3)
        {
            // The typed text is escaped before it goes into the query string, so spaces,
            // ampersands and similar characters stay inside the q parameter. The query asks for
            // five results.
            var response = await _http.GetAsync("https://api-adresse.data.gouv.fr/search/?q= " + Uri.EscapeDataString(value) + "&limit=5");
            // A non-success status returns quietly, leaving ListAddr unchanged and showing no
            // error.
            if (!response.IsSuccessStatusCode) return;

            // Deserialises the body into Gouv_Addr. The next line reads its features and, from
            // each feature's properties, the score, name, postcode and city.
            var result = await response.Content.ReadFromJsonAsync<Gouv_Addr>();
            // The highest-scoring match comes first, and each match becomes "name - postcode -
            // city". Distinct drops exact duplicate strings, so features whose name, postcode and
            // city all match show up once. For example, name "A", postcode "11111" and city "B"
            // give "A - 11111 - B".
            ListAddr = result.features.OrderByDescending(p => p.properties.score).Select(x => $"{x.properties.name} - {x.properties.postcode} - {x.properties.city}").Distinct().ToList();
        }
    }

    /// <summary>
    /// Called with the suggestion the user picked from ListAddr. It writes the three parts of the
    /// string into Address1, CP_ and Town, then empties ListAddr so no suggestions remain on
    /// screen.
    /// </summary>
    private void Dropdown_Addr1_Onclick(string value)
    {
        // Relies on the "name - postcode - city" shape built by Fill_Town_By_Search: "A - 11111 -
        // B" splits into ["A", "11111", "B"]. RemoveEmptyEntries drops empty pieces, so the
        // indexes below expect all three parts to be non-empty.
        var part = value.Split(" - ",StringSplitOptions.RemoveEmptyEntries);
        Model.Address1 = part[0];
        Model.CP_ = part[1];
        Model.Town = part[2];
        // Assigns a new empty list rather than clearing the current one, so SearchFor receives a
        // different instance on the next render.
        ListAddr = new List<string>();
        // Requests a re-render so the changed Model fields and the empty list reach the child
        // components.
        StateHasChanged();
    }

    /// <summary>
    /// Handler for typing in the CP_ search box. It uses the same three-character guard, request
    /// and silent failure as Fill_Town_By_Search, but fills ListCP with "city - postcode" strings.
    /// </summary>
    private async Task Fill_Town_By_Search_CP(string value)
    {
        // Short or blank input leaves ListCP unchanged.
        if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >=3)
        {
            var response = await _http.GetAsync("https://api-adresse.data.gouv.fr/search/?q= " + Uri.EscapeDataString(value) + "&limit=5");
            // A failed request leaves ListCP as it was.
            if (!response.IsSuccessStatusCode) return;

            var result = await response.Content.ReadFromJsonAsync<Gouv_Addr>();
            // For example, city "B" and postcode "11111" give "B - 11111". Dropdown_CP_Onclick
            // reads part[0] as Town and part[1] as CP_, so the order here must stay the same.
            ListCP = result.features.OrderByDescending(p => p.properties.score).Select(x => $"{x.properties.city} - {x.properties.postcode}").Distinct().ToList();
        }
    }

    /// <summary>
    /// Handles a pick from ListTown, which is bound to the Town search box. It writes Town and CP_
    /// from the "city - postcode" string and empties ListTown.
    /// </summary>
    private void Dropdown_City_Onclick(string value)
    {
        // "B - 11111" splits into ["B", "11111"]: the city comes first and the postcode second, in
        // the order Fill_Town_By_Search_City builds them.
        var part = value.Split(" - ",StringSplitOptions.RemoveEmptyEntries);
        Model.Town = part[0];
        Model.CP_ = part[1];
        // Only ListTown is emptied; any suggestions still in ListCP or ListAddr stay.
        ListTown = new List<string>();
        StateHasChanged();
    }

    /// <summary>
    /// Handler for typing in the Town search box. The query and formatting are identical to
    /// Fill_Town_By_Search_CP, but the results go into ListTown, so each box keeps its own
    /// suggestions.
    /// </summary>
    private async Task Fill_Town_By_Search_City(string value)
    {
        if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 3)
        {
            var response = await _http.GetAsync("https://api-adresse.data.gouv.fr/search/?q= " + Uri.EscapeDataString(value) + "&limit=5");
            // A failed request leaves ListTown as it was.
            if (!response.IsSuccessStatusCode) return;

            var result = await response.Content.ReadFromJsonAsync<Gouv_Addr>();
            // Uses the same "city - postcode" format as ListCP, so the two pick handlers can share
            // the same index layout.
            ListTown = result.features.OrderByDescending(p => p.properties.score).Select(x => $"{x.properties.city} - {x.properties.postcode}").Distinct().ToList();
        }
    }

    /// <summary>
    /// Handles a pick from ListCP. The string has the city first, so part[0] goes to Town and
    /// part[1] to CP_, the same fields Dropdown_City_Onclick writes. ListCP is then emptied.
    /// </summary>
    private void Dropdown_CP_Onclick(string value)
    {
        var part = value.Split(" - ", StringSplitOptions.RemoveEmptyEntries);
        Model.Town = part[0];
        Model.CP_ = part[1];
        ListCP = new List<string>();
        StateHasChanged();
    }

    #pragma warning disable 1998
    /// <summary>
    /// Builds the form as a series of Bootstrap rows, followed by the CatSocPro dropdown and an
    /// optional delete button. The integer before each frame is its sequence number, and the
    /// renderer compares these between renders. Each number must stay fixed for its position, and
    /// any new content needs numbers that keep the order ascending.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
      // First row: the Quality and Gender dropdowns in two half-width columns from the md
      // breakpoint up.
      __builder.OpenElement(0, "div");
      __builder.AddAttribute(1, "class", "row");
      __builder.OpenElement(2, "div");
      __builder.AddAttribute(3, "class", "col-md-6 mb-2");
     // Quality dropdown. The callback assigns the chosen value to Model.Quality, and because its
     // receiver is this component, the component re-renders afterwards.
     __Blazor.pelroLin.Profile.Profile_EntityUc.TypeInference.CreateDropdownEnumFor_0<global::AmiLite.Enums.Quality>(__builder, 4, 5, "Qualité", 6, Model.Quality, 7, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::AmiLite.Enums.Quality>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Quality = __value, Model.Quality)), 8, () => Model.Quality);
      __builder.CloseElement();
      __builder.AddMarkupContent(9, "\r\n   ");
      __builder.OpenElement(10, "div");
      __builder.AddAttribute(11, "class", "col-md-6");
     // Gender dropdown. Disabled is true only when Model.FromFranceConnect is NonOui.Oui and
     // FranceConnectWithLimitScopes is false. For example, Oui with limited scopes gives false, so
     // the field stays editable.
     __Blazor.pelroLin.Profile.Profile_EntityUc.TypeInference.CreateDropdownEnumFor_1<global::AmiLite.Enums.Gender>(__builder, 12, 13, "Genre", 14, Model.FromFranceConnect == NonOui.Oui && !Model.FranceConnectWithLimitScopes, 15, Model.Gender, 16, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::AmiLite.Enums.Gender>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Gender = __value, Model.Gender)), 17, () => Model.Gender, 18, 
      (__builder2) => {
        // The info tooltip uses the same condition as Disabled, so the icon appears exactly when
        // the dropdown is locked.
        if (Model.FromFranceConnect == NonOui.Oui && !Model.FranceConnectWithLimitScopes)
        {
        // The Tooltip renders ChildContent as the visible icon and TooltipContent as the hover
        // text; the inline style sets its offset and a 200px width.
        __builder2.OpenComponent<global::wMalice_Components.Tooltip>(19);
        __builder2.AddAttribute(20, "style", "right:100%;width:200px");
        __builder2.AddAttribute(21, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
          __builder3.AddMarkupContent(22, "<i class=\"fas fa-info-circle text-info\"></i>");
        }
        ));
        __builder2.AddAttribute(23, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
          __builder3.AddMarkupContent(24, "\r\n                  champ FranceConnect<br>(non modifiable)\r\n               ");
        }
        ));
        __builder2.CloseComponent();
        }
      }
               );
      // Closes the Gender column and then the first row. Every OpenElement needs a matching
      // CloseElement, in reverse order.
      __builder.CloseElement();
      __builder.CloseElement();
      __builder.AddMarkupContent(25, "\r\n");
      // Second row: the name field, which is editable in every case, and the first-name field.
      __builder.OpenElement(26, "div");
      __builder.AddAttribute(27, "class", "row");
      __builder.OpenElement(28, "div");
      __builder.AddAttribute(29, "class", "col-md-6 mt-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(30);
      // For example, with Id "2" this id is "Profile_Entity2Name".
      __builder.AddAttribute(31, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "Name"));
      __builder.AddAttribute(32, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Nom d'usage"));
      __builder.AddAttribute(33, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::AmiLite.HtmlOptions.WebSize>(global::AmiLite.HtmlOptions.WebSize.xxxl));
      __builder.AddAttribute(34, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Name));
      // Writes each edit straight into Model.Name; nothing here trims or checks the text.
      __builder.AddAttribute(35, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Name = __value, Model.Name))));
      __builder.AddAttribute(36, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Name));
      __builder.AddAttribute(37, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           // When IsConjoint is true, a download icon is added whose click invokes
           // OnFillConjointName; otherwise nothing is added.
           if (IsConjoint)
          {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(38);
          __builder2.AddAttribute(39, "style", "right:100%;width:200px");
          __builder2.AddAttribute(40, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.OpenElement(41, "i");
            __builder3.AddAttribute(42, "class", "fas fa-download text-success cursor-pointer");
            // The lambda discards the MouseEventArgs and returns the parent's task, so the click
            // handling awaits the parent handler.
            __builder3.AddAttribute(43, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                                                          _ => OnFillConjointName.InvokeAsync()
            ));
            __builder3.CloseElement();
          }
          ));
          __builder2.AddAttribute(44, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(45, "\r\n                  Récupérer le nom du responsable\r\n               ");
          }
          ));
          __builder2.CloseComponent();
          }
      }
      ));
      __builder.CloseComponent();
      // Line break after the name box, inside its column.
      __builder.AddMarkupContent(46, "<br>");
      __builder.CloseElement();
      __builder.AddMarkupContent(47, "\r\n   ");
      __builder.OpenElement(48, "div");
      __builder.AddAttribute(49, "class", "col-md-6 mt-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(50);
      __builder.AddAttribute(51, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "Firstname"));
      __builder.AddAttribute(52, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Prénom"));
      __builder.AddAttribute(53, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::AmiLite.HtmlOptions.WebSize>(global::AmiLite.HtmlOptions.WebSize.xxxl));
      // First name is read-only whenever Model.FromFranceConnect is NonOui.Oui, whatever
      // FranceConnectWithLimitScopes holds, unlike Gender and BirthDate.
      __builder.AddAttribute(54, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Model.FromFranceConnect == NonOui.Oui));
      __builder.AddAttribute(55, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Firstname));
      __builder.AddAttribute(56, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Firstname = __value, Model.Firstname))));
      __builder.AddAttribute(57, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Firstname));
      __builder.AddAttribute(58, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           // Same condition as ReadOnly, so the info icon marks exactly the locked case.
           if (Model.FromFranceConnect == NonOui.Oui)
          {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(59);
          __builder2.AddAttribute(60, "style", "right:100%;width:200px");
          __builder2.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(62, "<i class=\"fas fa-info-circle text-info\"></i>");
          }
          ));
          __builder2.AddAttribute(63, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(64, "\r\n                  champ FranceConnect<br>(non modifiable)\r\n               ");
          }
          ));
          __builder2.CloseComponent();
          }
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.CloseElement();
      __builder.AddMarkupContent(65, "\r\n");
      // Third row: birth name and birth date.
      __builder.OpenElement(66, "div");
      __builder.AddAttribute(67, "class", "row");
      __builder.OpenElement(68, "div");
      __builder.AddAttribute(69, "class", "col-md-6 mt-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(70);
      __builder.AddAttribute(71, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "Birthname"));
      __builder.AddAttribute(72, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Nom de naissance (si différent)"));
      __builder.AddAttribute(73, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::AmiLite.HtmlOptions.WebSize>(global::AmiLite.HtmlOptions.WebSize.xxxl));
      // Birth name follows the same read-only rule as first name.
      __builder.AddAttribute(74, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Model.FromFranceConnect == NonOui.Oui));
      __builder.AddAttribute(75, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Birthname));
      __builder.AddAttribute(76, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Birthname = __value, Model.Birthname))));
      __builder.AddAttribute(77, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Birthname));
      __builder.AddAttribute(78, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           if (Model.FromFranceConnect == NonOui.Oui)
          {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(79);
          __builder2.AddAttribute(80, "style", "right:100%;width:200px");
          __builder2.AddAttribute(81, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(82, "<i class=\"fas fa-info-circle text-info\"></i>");
          }
          ));
          __builder2.AddAttribute(83, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(84, "\r\n                  champ FranceConnect<br>(non modifiable)\r\n               ");
          }
          ));
          __builder2.CloseComponent();
          }
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.AddMarkupContent(85, "\r\n   ");
      __builder.OpenElement(86, "div");
      __builder.AddAttribute(87, "class", "col-md-6 mt-2");
      // BirthDate is a non-nullable DateTime, so an unset date is default(DateTime) rather than
      // null.
      __builder.OpenComponent<wMalice_Components.Binding.DateTimeFor>(88);
      __builder.AddAttribute(89, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "BirthDate"));
      __builder.AddAttribute(90, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Date de naissance (optionnel)"));
      // Disabled needs all three of: a BirthDate other than default, FromFranceConnect set to Oui,
      // and scopes that are not limited. An unset date stays editable even on such a profile.
      __builder.AddAttribute(91, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Model.BirthDate != default(DateTime) && Model.FromFranceConnect == NonOui.Oui && !Model.FranceConnectWithLimitScopes));
      __builder.AddAttribute(92, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(Model.BirthDate));
      __builder.AddAttribute(93, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.BirthDate = __value, Model.BirthDate))));
      __builder.AddAttribute(94, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.DateTime>>>(() => Model.BirthDate));
      __builder.AddAttribute(95, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           // Shown when FromFranceConnect is Oui and scopes are not limited, whatever BirthDate
           // holds.
           if (Model.FromFranceConnect == NonOui.Oui && !Model.FranceConnectWithLimitScopes)
          {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(96);
          __builder2.AddAttribute(97, "style", "right:100%;width:200px");
          __builder2.AddAttribute(98, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(99, "<i class=\"fas fa-info-circle text-info\"></i>");
          }
          ));
          __builder2.AddAttribute(100, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(101, "\r\n                  champ FranceConnect<br>(non modifiable)\r\n               ");
          }
          ));
          __builder2.CloseComponent();
          }
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.CloseElement();
      __builder.AddMarkupContent(102, "\r\n");
      // Address search box. Typing calls Fill_Town_By_Search and picking a suggestion calls
      // Dropdown_Addr1_Onclick. List_Dropdown receives ListAddr as it stands at this render, and
      // the typed text is also bound to Model.Address1 directly.
      __builder.OpenComponent<wMalice_Components.Binding.SearchFor>(103);
      __builder.AddAttribute(104, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Adresse"));
      __builder.AddAttribute(105, "List_Dropdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<global::System.String>>(ListAddr));
      __builder.AddAttribute(106, "Callback_Oniput", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Fill_Town_By_Search)));
      __builder.AddAttribute(107, "Callback_Onclick_Dropdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Dropdown_Addr1_Onclick)));
      __builder.AddAttribute(108, "Margin_bottom", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
      __builder.AddAttribute(109, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Address1));
      __builder.AddAttribute(110, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Address1 = __value, Model.Address1))));
      __builder.AddAttribute(111, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Address1));
      __builder.AddAttribute(112, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           // With IsConjoint set, a download icon invokes OnFillConjointAddress; otherwise a plain
           // search icon is shown.
           if (IsConjoint)
          {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(113);
          __builder2.AddAttribute(114, "style", "right:100%;width:200px");
          __builder2.AddAttribute(115, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.OpenElement(116, "i");
            __builder3.AddAttribute(117, "class", "fas fa-download text-success cursor-pointer");
            // Wraps the parent's OnFillConjointAddress so that a click on the icon invokes it.
            __builder3.AddAttribute(118, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnFillConjointAddress));
            __builder3.CloseElement();
          }
          ));
          __builder2.AddAttribute(119, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(120, "\r\n            Récupérer l\'adresse du responsable\r\n         ");
          }
          ));
          __builder2.CloseComponent();
          }
          else
          {
          __builder2.AddMarkupContent(121, "<svg width=\"1em\" height=\"1em\" viewBox=\"0 0 16 16\" class=\"bi bi-search\" fill=\"currentColor\" xmlns=\"http://www.w3.org/2000/svg\"><path fill-rule=\"evenodd\" d=\"M10.442 10.442a1 1 0 0 1 1.415 0l3.85 3.85a1 1 0 0 1-1.414 1.415l-3.85-3.85a1 1 0 0 1 0-1.415z\"></path>\r\n         <path fill-rule=\"evenodd\" d=\"M6.5 12a5.5 5.5 0 1 0 0-11 5.5 5.5 0 0 0 0 11zM13 6.5a6.5 6.5 0 1 1-13 0 6.5 6.5 0 0 1 13 0z\"></path></svg>");
          }
      }
      ));
      __builder.CloseComponent();
      __builder.AddMarkupContent(122, "\r\n\r\n");
      // Two plain text boxes for address complements, bound to Address2 and Address3. Only the
      // first has a label, and the small margins keep both close to the search box above.
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(123);
      __builder.AddAttribute(124, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Adresse : compléments"));
      __builder.AddAttribute(125, "Margin_bottom", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
      __builder.AddAttribute(126, "Margin_top", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(0));
      __builder.AddAttribute(127, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Address2));
      __builder.AddAttribute(128, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Address2 = __value, Model.Address2))));
      __builder.AddAttribute(129, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Address2));
      __builder.CloseComponent();
      __builder.AddMarkupContent(130, "\r\n");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(131);
      __builder.AddAttribute(132, "Margin_bottom", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
      __builder.AddAttribute(133, "Margin_top", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
      __builder.AddAttribute(134, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Address3));
      __builder.AddAttribute(135, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Address3 = __value, Model.Address3))));
      __builder.AddAttribute(136, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Address3));
      __builder.CloseComponent();
      __builder.AddMarkupContent(137, "\r\n");
      // Postcode and town share one row, taking a third and two thirds of the width from the sm
      // breakpoint up.
      __builder.OpenElement(138, "div");
      __builder.AddAttribute(139, "class", "row mt-2");
      __builder.OpenElement(140, "div");
      __builder.AddAttribute(141, "class", "col-sm-4 pr-sm-0");
      // Postcode box: it shows ListCP, calls Fill_Town_By_Search_CP on input and
      // Dropdown_CP_Onclick on a pick. A pick fills both CP_ and Town.
      __builder.OpenComponent<wMalice_Components.Binding.SearchFor>(142);
      __builder.AddAttribute(143, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Code postal"));
      __builder.AddAttribute(144, "List_Dropdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<global::System.String>>(ListCP));
      __builder.AddAttribute(145, "Callback_Oniput", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Fill_Town_By_Search_CP)));
      __builder.AddAttribute(146, "Callback_Onclick_Dropdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Dropdown_CP_Onclick)));
      __builder.AddAttribute(147, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.CP_));
      __builder.AddAttribute(148, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.CP_ = __value, Model.CP_))));
      __builder.AddAttribute(149, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.CP_));
      __builder.AddAttribute(150, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
        __builder2.AddMarkupContent(151, "<svg width=\"1em\" height=\"1em\" viewBox=\"0 0 16 16\" class=\"bi bi-search\" fill=\"currentColor\" xmlns=\"http://www.w3.org/2000/svg\"><path fill-rule=\"evenodd\" d=\"M10.442 10.442a1 1 0 0 1 1.415 0l3.85 3.85a1 1 0 0 1-1.414 1.415l-3.85-3.85a1 1 0 0 1 0-1.415z\"></path>\r\n            <path fill-rule=\"evenodd\" d=\"M6.5 12a5.5 5.5 0 1 0 0-11 5.5 5.5 0 0 0 0 11zM13 6.5a6.5 6.5 0 1 1-13 0 6.5 6.5 0 0 1 13 0z\"></path></svg>");
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.AddMarkupContent(152, "\r\n   ");
      __builder.OpenElement(153, "div");
      __builder.AddAttribute(154, "class", "col-sm-8 pl-sm-0");
      // Town box: it shows ListTown from Fill_Town_By_Search_City, and a pick through
      // Dropdown_City_Onclick fills CP_ as well as Town.
      __builder.OpenComponent<wMalice_Components.Binding.SearchFor>(155);
      __builder.AddAttribute(156, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Ville"));
      __builder.AddAttribute(157, "List_Dropdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<global::System.String>>(ListTown));
      __builder.AddAttribute(158, "Callback_Oniput", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Fill_Town_By_Search_City)));
      __builder.AddAttribute(159, "Callback_Onclick_Dropdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Dropdown_City_Onclick)));
      __builder.AddAttribute(160, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Town));
      __builder.AddAttribute(161, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Town = __value, Model.Town))));
      __builder.AddAttribute(162, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Town));
      __builder.AddAttribute(163, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
        __builder2.AddMarkupContent(164, "<svg width=\"1em\" height=\"1em\" viewBox=\"0 0 16 16\" class=\"bi bi-search\" fill=\"currentColor\" xmlns=\"http://www.w3.org/2000/svg\"><path fill-rule=\"evenodd\" d=\"M10.442 10.442a1 1 0 0 1 1.415 0l3.85 3.85a1 1 0 0 1-1.414 1.415l-3.85-3.85a1 1 0 0 1 0-1.415z\"></path>\r\n            <path fill-rule=\"evenodd\" d=\"M6.5 12a5.5 5.5 0 1 0 0-11 5.5 5.5 0 0 0 0 11zM13 6.5a6.5 6.5 0 1 1-13 0 6.5 6.5 0 0 1 13 0z\"></path></svg>");
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.CloseElement();
      __builder.AddMarkupContent(165, "\r\n\r\n");
      // Fourth row: mail and the first phone.
      __builder.OpenElement(166, "div");
      __builder.AddAttribute(167, "class", "row");
      __builder.OpenElement(168, "div");
      __builder.AddAttribute(169, "class", "col-lg-6 mb-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(170);
      __builder.AddAttribute(171, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "Mail"));
      __builder.AddAttribute(172, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Mail"));
      // Mail is read-only when Model.Role is ForWho.Conjoint. This depends on the model, while the
      // icon below depends on the IsConjoint parameter, so the two can differ.
      __builder.AddAttribute(173, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Model.Role == ForWho.Conjoint));
      __builder.AddAttribute(174, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::AmiLite.HtmlOptions.WebSize>(global::AmiLite.HtmlOptions.WebSize.xxxl));
      __builder.AddAttribute(175, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Mail));
      __builder.AddAttribute(176, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Mail = __value, Model.Mail))));
      __builder.AddAttribute(177, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Mail));
      __builder.AddAttribute(178, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           // When IsConjoint is true, no icon is added. Otherwise Model.Id decides: 0 gives a
           // non-clickable edit icon with an explanation, and any other value gives an icon that
           // invokes OnChangeEmail.
           if (!IsConjoint)
          {
             if (Model.Id == 0)
            {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(179);
          __builder2.AddAttribute(180, "style", "right:100%;width:200px");
          __builder2.AddAttribute(181, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(182, "<i class=\"fas fa-edit text-info cursor-pointer\"></i>");
          }
          ));
          __builder2.AddAttribute(183, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // Only the tooltip wording changes with FromFranceConnect; both variants say the
                // field can be changed once the account is validated.
                if (Model.FromFranceConnect == NonOui.Oui)
                {
            __builder3.AddMarkupContent(184, "Champ FranceConnect<br>Vous pourrez le modifier lorsque votre compte sera validé");
                }
                else
                {
            __builder3.AddMarkupContent(185, "Login<br>Vous pourrez le modifier lorsque votre compte sera validé");
                }
          }
          ));
          __builder2.CloseComponent();
            }
            else
            {
          __builder2.OpenComponent<global::wMalice_Components.Tooltip>(186);
          __builder2.AddAttribute(187, "style", "right:100%;width:200px");
          __builder2.AddAttribute(188, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.OpenElement(189, "i");
            __builder3.AddAttribute(190, "class", "fas fa-edit text-info cursor-pointer");
            // The parameterless lambda ignores the click arguments and returns the parent's task.
            __builder3.AddAttribute(191, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                                                          () => OnChangeEmail.InvokeAsync()
            ));
            __builder3.CloseElement();
          }
          ));
          __builder2.AddAttribute(192, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.AddMarkupContent(193, "<text>Modifier l\'email de connexion</text>");
          }
          ));
          __builder2.CloseComponent();
            }
          }
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.AddMarkupContent(194, "\r\n   ");
      __builder.OpenElement(195, "div");
      __builder.AddAttribute(196, "class", "col-lg-6 mb-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(197);
      // This id is Id + "Phone", without the "Profile_Entity" prefix the other fields use; with Id
      // "2" it is "2Phone".
      __builder.AddAttribute(198, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Id + "Phone"));
      __builder.AddAttribute(199, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Téléphone 1"));
      __builder.AddAttribute(200, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.PhoneStr));
      __builder.AddAttribute(201, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.PhoneStr = __value, Model.PhoneStr))));
      __builder.AddAttribute(202, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.PhoneStr));
      __builder.AddAttribute(203, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
           if (IsConjoint)
          {
          // When IsConjoint is true, a transparent borderless Button wraps the tooltip. The click
          // handler sits on the Button, not on the icon as it does for the name and address
          // fields.
          __builder2.OpenComponent<global::wMalice_Components.Button>(204);
          __builder2.AddAttribute(205, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<wMalice_Components.Button.Button_Type>(wMalice_Components.Button.Button_Type.Block));
          __builder2.AddAttribute(206, "CustomClass", "bg-transparent border-0");
          // The non-generic callback's lambda discards its argument and forwards to
          // OnFillConjointPhoneStr.
          __builder2.AddAttribute(207, "EventCallback", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                              _ => OnFillConjointPhoneStr.InvokeAsync()
          )));
          __builder2.AddAttribute(208, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
            __builder3.OpenComponent<global::wMalice_Components.Tooltip>(209);
            __builder3.AddAttribute(210, "style", "right:100%;width:200px");
            __builder3.AddAttribute(211, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
              __builder4.AddMarkupContent(212, "<i class=\"fas fa-download text-success cursor-pointer\"></i>");
            }
            ));
            __builder3.AddAttribute(213, "TooltipContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
              __builder4.AddMarkupContent(214, "\r\n                     Récupérer le téléphone du responsable\r\n                  ");
            }
            ));
            __builder3.CloseComponent();
          }
          ));
          __builder2.CloseComponent();
          }
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.CloseElement();
      __builder.AddMarkupContent(215, "\r\n");
      // Fifth row: the second and professional phones, plain bound text boxes with no icons or
      // locks.
      __builder.OpenElement(216, "div");
      __builder.AddAttribute(217, "class", "row");
      __builder.OpenElement(218, "div");
      __builder.AddAttribute(219, "class", "col-lg-6 mb-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(220);
      __builder.AddAttribute(221, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "Phone2"));
      __builder.AddAttribute(222, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Téléphone 2"));
      __builder.AddAttribute(223, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.Phone2Str));
      __builder.AddAttribute(224, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.Phone2Str = __value, Model.Phone2Str))));
      __builder.AddAttribute(225, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.Phone2Str));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.AddMarkupContent(226, "\r\n   ");
      __builder.OpenElement(227, "div");
      __builder.AddAttribute(228, "class", "col-lg-6 mb-2");
      __builder.OpenComponent<wMalice_Components.Binding.TextBoxFor>(229);
      __builder.AddAttribute(230, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Profile_Entity" + (Id) + "PhonePro"));
      __builder.AddAttribute(231, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Téléphone pro (facultatif)"));
      __builder.AddAttribute(232, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Model.PhoneProStr));
      __builder.AddAttribute(233, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.PhoneProStr = __value, Model.PhoneProStr))));
      __builder.AddAttribute(234, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Model.PhoneProStr));
      __builder.CloseComponent();
      __builder.CloseElement();
      __builder.CloseElement();
      __builder.AddMarkupContent(235, "\r\n");
     // CatSocPro dropdown, using the EnumName variant and placed outside any row, with the string
     // "Enums.CatSocPro" passed as EnumName.
     __Blazor.pelroLin.Profile.Profile_EntityUc.TypeInference.CreateDropdownEnumFor_2<global::AmiLite.Enums.CatSocPro>(__builder, 236, 237, "Enums.CatSocPro", 238, "Catégorie socio-professionnelle", 239, Model.CatSocPro, 240, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::AmiLite.Enums.CatSocPro>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Model.CatSocPro = __value, Model.CatSocPro)), 241, () => Model.CatSocPro);
       // The delete block comes last and is rendered only when ShowDeleteButton is true. Its
       // sequence numbers are the same whether or not it is present, so toggling the flag does not
       // shift any other frame.
       if (ShowDeleteButton)
      {
      __builder.OpenElement(242, "center");
      __builder.OpenComponent<wMalice_Components.Button>(243);
      __builder.AddAttribute(244, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<wMalice_Components.Button.Button_Type>(wMalice_Components.Button.Button_Type.Block));
      // Red outlined block button.
      __builder.AddAttribute(245, "BGColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::AmiLite.HtmlOptions.WebColor>(global::AmiLite.HtmlOptions.WebColor.Danger));
      __builder.AddAttribute(246, "Outline", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
      // Wraps Onclick_Delete; this component takes no other action of its own on delete.
      __builder.AddAttribute(247, "EventCallback", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Onclick_Delete)));
      __builder.AddAttribute(248, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
        __builder2.AddMarkupContent(249, "Supprimer<i class=\"ms-2 fas fa-user-minus\"></i>");
      }
      ));
      __builder.CloseComponent();
      __builder.CloseElement();
      }
    }
    #pragma warning restore 1998
  }
}
#pragma warning restore 1591
