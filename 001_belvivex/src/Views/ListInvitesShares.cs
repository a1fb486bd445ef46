using System;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using belvivex.Models;
using Newtonsoft.Json;
using Plugin.Share;
using Xamarin.Forms;

namespace belvivex.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class ListInvitesShares : ContentPage
    {
        
        private Xamarin.Forms.Label lbInvite1;
        private Xamarin.Forms.Button btnShareInvite1;
        
        private Xamarin.Forms.Label lbInvite2;
        private Xamarin.Forms.Button btnShareInvite2;
        
        private Xamarin.Forms.Label lbInvite3;
        private Xamarin.Forms.Button btnShareInvite3;
        
        private Xamarin.Forms.Label lbInvite4;
        private Xamarin.Forms.Button btnShareInvite4;
        
        private Xamarin.Forms.Label lbInvite5;
        private Xamarin.Forms.Button btnShareInvite5;
        
        private Xamarin.Forms.Label lbInvite6;
        private Xamarin.Forms.Button btnShareInvite6;
        
        private Xamarin.Forms.Label lbInvite7;
        private Xamarin.Forms.Button btnShareInvite7;
        
        private Xamarin.Forms.Label lbInvite8;
        private Xamarin.Forms.Button btnShareInvite8;
        
        private Xamarin.Forms.Label lbInvite9;
        private Xamarin.Forms.Button btnShareInvite9;
        
        private Xamarin.Forms.Button btnClose;
        
        public ListInvitesShares()
        {
            this.InitializeComponent();

            if (InvitesSend.nameInvite1 == "")
            {
            }
            else
            {
                this.lbInvite1.IsVisible = true;
                this.btnShareInvite1.IsVisible = true;
                this.lbInvite1.Text = InvitesSend.nameInvite1.ToString();
            }
            if (InvitesSend.nameInvite2 == "")
            {
            }
            else
            {
                this.lbInvite2.IsVisible = true;
                this.btnShareInvite2.IsVisible = true;
                this.lbInvite2.Text = InvitesSend.nameInvite2.ToString();
            }
            if (InvitesSend.nameInvite3 == "")
            {
            }
            else
            {
                this.lbInvite3.IsVisible = true;
                this.btnShareInvite3.IsVisible = true;
                this.lbInvite3.Text = InvitesSend.nameInvite3.ToString();
            }
            if (InvitesSend.nameInvite4 == "")
            {
            }
            else
            {
                this.lbInvite4.IsVisible = true;
                this.btnShareInvite4.IsVisible = true;
                this.lbInvite4.Text = InvitesSend.nameInvite4.ToString();
            }
            if (InvitesSend.nameInvite5 == "")
            {
            }
            else
            {
                this.lbInvite5.IsVisible = true;
                this.btnShareInvite5.IsVisible = true;
                this.lbInvite5.Text = InvitesSend.nameInvite5.ToString();
            }
            if (InvitesSend.nameInvite6 == "")
            {
            }
            else
            {
                this.lbInvite6.IsVisible = true;
                this.btnShareInvite6.IsVisible = true;
                this.lbInvite6.Text = InvitesSend.nameInvite6.ToString();
            }
            if (InvitesSend.nameInvite7 == "")
            {
            }
            else
            {
                this.lbInvite7.IsVisible = true;
                this.btnShareInvite7.IsVisible = true;
                this.lbInvite7.Text = InvitesSend.nameInvite7.ToString();
            }
            if (InvitesSend.nameInvite8 == "")
            {
            }
            else
            {
                this.lbInvite8.IsVisible = true;
                this.btnShareInvite8.IsVisible = true;
                this.lbInvite8.Text = InvitesSend.nameInvite8.ToString();
            }
            if (InvitesSend.nameInvite9 == "")
            {
            }
            else
            {
                this.lbInvite9.IsVisible = true;
                this.btnShareInvite9.IsVisible = true;
                this.lbInvite9.Text = InvitesSend.nameInvite9.ToString();
            }
        }

        private void BtnShareInvite1_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite2_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite3_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite4_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite5_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite6_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite7_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite8_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private void BtnShareInvite9_Clicked(object sender, System.EventArgs e)
        {
            CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage()
            {
                Text = "Proximamente",
                Title = "BELBENIX"
            });
        }
        private async void BtnClose_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
        private void InitializeComponent()
        {
            if (Xamarin.Forms.Internals.ResourceLoader.ResourceProvider != null && Xamarin.Forms.Internals.ResourceLoader.ResourceProvider.Invoke(typeof(ListInvitesShares).Assembly.GetName(), "belvivex.Views.ListInvitesShares.xaml") != null)
            {
                __InitComponentRuntime();
                return;
            }
            if (Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider.Invoke(this.GetType()) != null)
            {
                __InitComponentRuntime();
                return;
            }
            
            var image = new Xamarin.Forms.Image();
            var lbInvite1 = new Xamarin.Forms.Label();
            var btnShareInvite1 = new Xamarin.Forms.Button();
            var stackLayout = new Xamarin.Forms.StackLayout();
            var lbInvite2 = new Xamarin.Forms.Label();
            var btnShareInvite2 = new Xamarin.Forms.Button();
            var stackLayout1 = new Xamarin.Forms.StackLayout();
            var lbInvite3 = new Xamarin.Forms.Label();
            var btnShareInvite3 = new Xamarin.Forms.Button();
            var stackLayout2 = new Xamarin.Forms.StackLayout();
            var lbInvite4 = new Xamarin.Forms.Label();
            var btnShareInvite4 = new Xamarin.Forms.Button();
            var stackLayout3 = new Xamarin.Forms.StackLayout();
            var lbInvite5 = new Xamarin.Forms.Label();
            var btnShareInvite5 = new Xamarin.Forms.Button();
            var stackLayout4 = new Xamarin.Forms.StackLayout();
            var lbInvite6 = new Xamarin.Forms.Label();
            var btnShareInvite6 = new Xamarin.Forms.Button();
            var stackLayout5 = new Xamarin.Forms.StackLayout();
            var lbInvite7 = new Xamarin.Forms.Label();
            var btnShareInvite7 = new Xamarin.Forms.Button();
            var stackLayout6 = new Xamarin.Forms.StackLayout();
            var lbInvite8 = new Xamarin.Forms.Label();
            var btnShareInvite8 = new Xamarin.Forms.Button();
            var stackLayout7 = new Xamarin.Forms.StackLayout();
            var lbInvite9 = new Xamarin.Forms.Label();
            var btnShareInvite9 = new Xamarin.Forms.Button();
            var stackLayout8 = new Xamarin.Forms.StackLayout();
            var stackLayout9 = new Xamarin.Forms.StackLayout();
            var scrollView = new Xamarin.Forms.ScrollView();
            var btnClose = new Xamarin.Forms.Button();
            var stackLayout10 = new Xamarin.Forms.StackLayout();
            var __rootElement = this;
            Xamarin.Forms.Internals.INameScope __nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(__rootElement, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout10, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(image, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(scrollView, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout9, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite1, __nameScope);
            __nameScope.RegisterName("lbInvite1", lbInvite1);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite1, __nameScope);
            __nameScope.RegisterName("btnShareInvite1", btnShareInvite1);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout1, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite2, __nameScope);
            __nameScope.RegisterName("lbInvite2", lbInvite2);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite2, __nameScope);
            __nameScope.RegisterName("btnShareInvite2", btnShareInvite2);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout2, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite3, __nameScope);
            __nameScope.RegisterName("lbInvite3", lbInvite3);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite3, __nameScope);
            __nameScope.RegisterName("btnShareInvite3", btnShareInvite3);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout3, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite4, __nameScope);
            __nameScope.RegisterName("lbInvite4", lbInvite4);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite4, __nameScope);
            __nameScope.RegisterName("btnShareInvite4", btnShareInvite4);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout4, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite5, __nameScope);
            __nameScope.RegisterName("lbInvite5", lbInvite5);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite5, __nameScope);
            __nameScope.RegisterName("btnShareInvite5", btnShareInvite5);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout5, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite6, __nameScope);
            __nameScope.RegisterName("lbInvite6", lbInvite6);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite6, __nameScope);
            __nameScope.RegisterName("btnShareInvite6", btnShareInvite6);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout6, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite7, __nameScope);
            __nameScope.RegisterName("lbInvite7", lbInvite7);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite7, __nameScope);
            __nameScope.RegisterName("btnShareInvite7", btnShareInvite7);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout7, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite8, __nameScope);
            __nameScope.RegisterName("lbInvite8", lbInvite8);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite8, __nameScope);
            __nameScope.RegisterName("btnShareInvite8", btnShareInvite8);
            Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout8, __nameScope);
            Xamarin.Forms.Internals.NameScope.SetNameScope(lbInvite9, __nameScope);
            __nameScope.RegisterName("lbInvite9", lbInvite9);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnShareInvite9, __nameScope);
            __nameScope.RegisterName("btnShareInvite9", btnShareInvite9);
            Xamarin.Forms.Internals.NameScope.SetNameScope(btnClose, __nameScope);
            __nameScope.RegisterName("btnClose", btnClose);
            this.lbInvite1 = lbInvite1;
            this.btnShareInvite1 = btnShareInvite1;
            this.lbInvite2 = lbInvite2;
            this.btnShareInvite2 = btnShareInvite2;
            this.lbInvite3 = lbInvite3;
            this.btnShareInvite3 = btnShareInvite3;
            this.lbInvite4 = lbInvite4;
            this.btnShareInvite4 = btnShareInvite4;
            this.lbInvite5 = lbInvite5;
            this.btnShareInvite5 = btnShareInvite5;
            this.lbInvite6 = lbInvite6;
            this.btnShareInvite6 = btnShareInvite6;
            this.lbInvite7 = lbInvite7;
            this.btnShareInvite7 = btnShareInvite7;
            this.lbInvite8 = lbInvite8;
            this.btnShareInvite8 = btnShareInvite8;
            this.lbInvite9 = lbInvite9;
            this.btnShareInvite9 = btnShareInvite9;
            this.btnClose = btnClose;
            __rootElement.SetValue(Xamarin.Forms.Page.BackgroundImageProperty, "FondoRegister.png");
            stackLayout10.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Xamarin.Forms.Thickness(20));
            image.SetValue(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Belbenix_sport.png"));
            image.SetValue(Xamarin.Forms.View.MarginProperty, new Xamarin.Forms.Thickness(0, 30, 0, 0));
            image.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            image.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, 150.0);
            image.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            image.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Start);
            stackLayout10.Children.Add(image);
            scrollView.SetValue(Xamarin.Forms.Layout.IsClippedToBoundsProperty, true);
            stackLayout.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite1.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite1.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite1.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite1.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite1.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout.Children.Add(lbInvite1);
            btnShareInvite1.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite1.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite1.Clicked += new System.EventHandler(this.BtnShareInvite1_Clicked);
            btnShareInvite1.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite1.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite1.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout.Children.Add(btnShareInvite1);
            stackLayout9.Children.Add(stackLayout);
            stackLayout1.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite2.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite2.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite2.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite2.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite2.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout1.Children.Add(lbInvite2);
            btnShareInvite2.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite2.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite2.Clicked += new System.EventHandler(this.BtnShareInvite2_Clicked);
            btnShareInvite2.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite2.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite2.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout1.Children.Add(btnShareInvite2);
            stackLayout9.Children.Add(stackLayout1);
            stackLayout2.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite3.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite3.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite3.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite3.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite3.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout2.Children.Add(lbInvite3);
            btnShareInvite3.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite3.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite3.Clicked += new System.EventHandler(this.BtnShareInvite3_Clicked);
            btnShareInvite3.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite3.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite3.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout2.Children.Add(btnShareInvite3);
            stackLayout9.Children.Add(stackLayout2);
            stackLayout3.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite4.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite4.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite4.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite4.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite4.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout3.Children.Add(lbInvite4);
            btnShareInvite4.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite4.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite4.Clicked += new System.EventHandler(this.BtnShareInvite4_Clicked);
            btnShareInvite4.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite4.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite4.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout3.Children.Add(btnShareInvite4);
            stackLayout9.Children.Add(stackLayout3);
            stackLayout4.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite5.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite5.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite5.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite5.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite5.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout4.Children.Add(lbInvite5);
            btnShareInvite5.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite5.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite5.Clicked += new System.EventHandler(this.BtnShareInvite5_Clicked);
            btnShareInvite5.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite5.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite5.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout4.Children.Add(btnShareInvite5);
            stackLayout9.Children.Add(stackLayout4);
            stackLayout5.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite6.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite6.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite6.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite6.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite6.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout5.Children.Add(lbInvite6);
            btnShareInvite6.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite6.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite6.Clicked += new System.EventHandler(this.BtnShareInvite6_Clicked);
            btnShareInvite6.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite6.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite6.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout5.Children.Add(btnShareInvite6);
            stackLayout9.Children.Add(stackLayout5);
            stackLayout6.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite7.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite7.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite7.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite7.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite7.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout6.Children.Add(lbInvite7);
            btnShareInvite7.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite7.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite7.Clicked += new System.EventHandler(this.BtnShareInvite7_Clicked);
            btnShareInvite7.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite7.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite7.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout6.Children.Add(btnShareInvite7);
            stackLayout9.Children.Add(stackLayout6);
            stackLayout7.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite8.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite8.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite8.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite8.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite8.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout7.Children.Add(lbInvite8);
            btnShareInvite8.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite8.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite8.Clicked += new System.EventHandler(this.BtnShareInvite8_Clicked);
            btnShareInvite8.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite8.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite8.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout7.Children.Add(btnShareInvite8);
            stackLayout9.Children.Add(stackLayout7);
            stackLayout8.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            lbInvite9.SetValue(Xamarin.Forms.Label.TextProperty, "....");
            lbInvite9.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
            lbInvite9.SetValue(Xamarin.Forms.Label.FontProperty, new Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("22"));
            lbInvite9.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            lbInvite9.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
            stackLayout8.Children.Add(lbInvite9);
            btnShareInvite9.SetValue(Xamarin.Forms.Button.TextProperty, "Compartir");
            btnShareInvite9.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, 200.0);
            btnShareInvite9.Clicked += new System.EventHandler(this.BtnShareInvite9_Clicked);
            btnShareInvite9.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnShareInvite9.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnShareInvite9.SetValue(Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            stackLayout8.Children.Add(btnShareInvite9);
            stackLayout9.Children.Add(stackLayout8);
            scrollView.Content = stackLayout9;
            stackLayout10.Children.Add(scrollView);
            btnClose.SetValue(Xamarin.Forms.Button.TextProperty, "Cerrar");
            btnClose.Clicked += new System.EventHandler(this.BtnClose_Clicked);
            btnClose.SetValue(Xamarin.Forms.Button.TextColorProperty, Xamarin.Forms.Color.White);
            btnClose.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, new Xamarin.Forms.Color(0.14509804546833038, 0.24313725531101227, 0.729411780834198, 1.0));
            btnClose.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.EndAndExpand);
            stackLayout10.Children.Add(btnClose);
            __rootElement.SetValue(Xamarin.Forms.ContentPage.ContentProperty, stackLayout10);
        }
        
        private void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ListInvitesShares));
            lbInvite1 = this.FindByName<Xamarin.Forms.Label>("lbInvite1");
            btnShareInvite1 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite1");
            lbInvite2 = this.FindByName<Xamarin.Forms.Label>("lbInvite2");
            btnShareInvite2 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite2");
            lbInvite3 = this.FindByName<Xamarin.Forms.Label>("lbInvite3");
            btnShareInvite3 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite3");
            lbInvite4 = this.FindByName<Xamarin.Forms.Label>("lbInvite4");
            btnShareInvite4 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite4");
            lbInvite5 = this.FindByName<Xamarin.Forms.Label>("lbInvite5");
            btnShareInvite5 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite5");
            lbInvite6 = this.FindByName<Xamarin.Forms.Label>("lbInvite6");
            btnShareInvite6 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite6");
            lbInvite7 = this.FindByName<Xamarin.Forms.Label>("lbInvite7");
            btnShareInvite7 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite7");
            lbInvite8 = this.FindByName<Xamarin.Forms.Label>("lbInvite8");
            btnShareInvite8 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite8");
            lbInvite9 = this.FindByName<Xamarin.Forms.Label>("lbInvite9");
            btnShareInvite9 = this.FindByName<Xamarin.Forms.Button>("btnShareInvite9");
            btnClose = this.FindByName<Xamarin.Forms.Button>("btnClose");
        }
    }
}
