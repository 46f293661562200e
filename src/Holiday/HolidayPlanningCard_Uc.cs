/*
 * Blazor component that renders one booking activity as a card whose CSS class follows the
 * activity's booking state. If the model carries Html, that markup is rendered inside a flex div,
 * and a click raises OnClick with the ActivityId. Otherwise a grey div shows either Txt or the
 * names of the selected slots. StatusClass is applied in both branches, so status styling is the
 * same either way.
 */
using AmiLite;
using AmiLite.Enums;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using wMalice_Components;
using wMalice_Components.TreeView;
using wPostGet_All;
using static wPostGet_All.BookingHolidayJson;

namespace pelroLin.Holiday
{
    public class HolidayPlanningCard_Uc : ComponentBase
    {
        [Parameter] public BookingHolidayActivityJson HolidayActivityJsonModel { get; set; } = default!;
        [Parameter] public List<string> Service { get; set; } = null; 
        [Parameter] public RenderFragment ChildContent { get; set; } = default!;
        [Parameter] public EventCallback<int> OnClick { get; set; } = default!;

        /// <summary>
        /// Maps Booking_State to a CSS class name. Any state not listed falls back to
        /// holidaystatus_normal.
        /// </summary>
        private string StatusClass()
        {
            switch (HolidayActivityJsonModel.Status)
            {
                case Booking_State.Reserving:
                    return "holidaystatus_reservpending";
                case Booking_State.Reserved:
                    return "holidaystatus_reserved";
                case Booking_State.Present:
                    return "holidaystatus_present";
                case Booking_State.NotPresent:
                    return "holidaystatus_ano";
                case Booking_State.Full:
                    return "holidaystatus_full";
                case Booking_State.Cancelling:
                    return "holidaystatus_cancelpending";
                case Booking_State.Closed:
                    return "holidaystatus_closed";
                default:
                    return "holidaystatus_normal";
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Html is emitted through MarkupString, so it is inserted as raw HTML rather than
            // encoded text. Only this branch wires up the click callback.
            if (!string.IsNullOrEmpty(HolidayActivityJsonModel.Html))
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", "display: flex");
                builder.AddAttribute(2, "class", StatusClass() + " holiday-activity");
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => OnClick.InvokeAsync(HolidayActivityJsonModel.ActivityId)));
                builder.AddContent(4, new MarkupString(HolidayActivityJsonModel.Html));
                builder.CloseElement();
                return;
            }

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "background-color: #e4e4e4;");
            builder.AddAttribute(7, "class", StatusClass() + " holiday-activity");

            // Txt takes precedence over the slot list.
            if (!string.IsNullOrEmpty(HolidayActivityJsonModel.Txt))
            {
                builder.OpenElement(8, "p");
                builder.AddAttribute(9, "class", "text-center");
                builder.AddContent(10, HolidayActivityJsonModel.Txt);
                builder.CloseElement();
            }
            else
            {
                // Each of the first seven flags in Span.BoolValue selects a slot, and index i maps
                // to Slot_Desc value i + 1. For example, flags true at indexes 0 and 2 join the
                // descriptions of Slot_Desc 1 and 3 with a plus sign. With no flags set, the
                // paragraph is empty. BoolValue must hold at least seven entries.
                List<string> slots = new List<string>();
                for (int i = 0; i < 7; i++)
                {
                    if (HolidayActivityJsonModel.Span.BoolValue[i])
                        slots.Add(AmiCommun.Ext.GetDescription((Slot_Desc)(i + 1)));
                }

                builder.OpenElement(11, "p");
                builder.AddAttribute(12, "class", "text-center");
                builder.AddContent(13, string.Join("+", slots));
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
