/*
 * Registers the Android assembly's effects and attaches a CarouselViewEffect to a carousel. It
 * then prints the RecyclerView's over-scroll mode and scroll bars after an EffectHost binds the
 * two, once with bouncing off and once on.
 */
using System;
using Android.Support.V7.Widget;
using Xamarin.Forms.Platform.Android;
using XFPagedCarouselView;
using XFPagedCarouselView.Droid;
using XFPagedCarouselView.Effects;

// The Android platform registers the effects its assemblies export, then renders a carousel on a RecyclerView.
EffectHost.Init(typeof(CollectionViewEffect).Assembly);

var effect = new CarouselViewEffect { Bounces = false, ShowsHorizontalScrollIndicator = true, ShowsVerticalScrollIndicator = false };
var carousel = new PagedCarouselView();
carousel.Effects.Add(effect);

var list = new RecyclerView();
using (new EffectHost(carousel, list))
    Print("Bounces false, horizontal on, vertical off", list);

// Both hosts use the same carousel and list, so only Bounces differs between the two printed
// lines.
effect.Bounces = true;
using (new EffectHost(carousel, list))
    Print("Bounces true", list);

static void Print(string what, RecyclerView list) =>
    Console.WriteLine($"{what}: OverScrollMode={list.OverScrollMode} HorizontalScrollBarEnabled={list.HorizontalScrollBarEnabled} VerticalScrollBarEnabled={list.VerticalScrollBarEnabled}");
