/*
 * Drives the payment, action-selector and configuration view models directly against the in-memory
 * front. Results are read from the send queue, the front's messages and its popups. Each test
 * installs a fresh front with reset kernels and empty queues. Where a view model would open
 * another window, the test counts the error message that attempt leaves instead.
 */
using System;
using System.Linq;
using ConfigManager;
using ConfigManager.Models;
using Ninject;
using PayMePlugin.Views.ActionSelector;
using PayMePlugin.Views.ClickPayment;
using PayMePlugin.Views.PayMePayment;
using PayMePlugin.Views.PluginConfiguration;
using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Queues;
using Resto.Front.Api.InMemory;
using Xunit;

namespace PayMePlugin.Tests
{
    /// <summary>
    /// The windows' view models up to the point where the next window would open; WPF windows
    /// can't be created under Mono, so that step ends in the view model's error message.
    /// </summary>
    public class ViewModelTests : IDisposable
    {
        private InMemoryFront _front = TestFront.Install();

        public void Dispose() => InMemoryFront.Uninstall();

        private static ISendQueue SendQueue => ClientsDIController.Kernel.Get<ISendQueue>();

        /// <summary>
        /// Declared dynamic so one helper serves both the PayMe and the Click view models; each
        /// char of digits counts as one keypad press.
        /// </summary>
        private static void Dial(dynamic viewModel, string digits)
        {
            foreach (var digit in digits) viewModel.AddNumberCommand.Execute(digit);
        }

        [Fact]
        public void PayCommand_QueuesTheOrderWithThePhonePrefixOrNoPhone()
        {
            var payMe = _front.AddOrder(new Order());
            var click = _front.AddOrder(new Order());
            var noPhone = _front.AddOrder(new Order());

            var payMeModel = new PayMePaymentViewModel(payMe.Id);
            // The sum is 65 000 + 2 x 12 000 = 89 000 for the order that AddOrder builds.
            Assert.Equal(89000m, payMeModel.Sum);
            Dial(payMeModel, "901234567");
            payMeModel.PayCommand.Execute(null);

            var clickModel = new ClickPaymentViewModel(click.Id);
            Dial(clickModel, "935554433");
            clickModel.PayCommand.Execute(null);

            new PayMePaymentViewModel(noPhone.Id).PayCommand.Execute(null);

            // The nine dialed digits are stored with +998 in front: 901234567 becomes
            // +998901234567.
            Assert.Equal("+998901234567", SendQueue.Find(payMe.Id).Phone);
            Assert.Equal(Service.PayMe, SendQueue.Find(payMe.Id).Service);
            Assert.Equal("+998935554433", SendQueue.Find(click.Id).Phone);
            Assert.Equal(Service.Click, SendQueue.Find(click.Id).Service);
            // With nothing dialed, the order is still queued, with an empty phone.
            Assert.Equal(string.Empty, SendQueue.Find(noPhone.Id).Phone);
            Assert.True(_front.Said("Заказ отложен как требующий оплаты PayMe"));
            Assert.True(_front.Said("Заказ отложен как требующий оплаты click"));
        }

        [Fact]
        public void PayCommand_ServerUnreachable_QueuesNothingAndShowsTheError()
        {
            // Both servers point at a host in the reserved .invalid domain, which never resolves,
            // so every connection check fails.
            _front = TestFront.Install(json =>
            {
                json["server"] = "http://unknown-host.invalid/";
                json["click_server"] = "http://unknown-host.invalid/v2/merchant/";
            });
            var order = _front.AddOrder(new Order());

            new PayMePaymentViewModel(order.Id).PayCommand.Execute(null);
            new ClickPaymentViewModel(order.Id).PayCommand.Execute(null);
            new ActionSelectorViewModel(order.Id).PayMeButtonCommand.Execute(null);

            // None of the three commands queues the order when its connection check fails, and
            // each one shows its own failure message.
            Assert.False(SendQueue.Contains(order.Id));
            Assert.True(_front.Said(PayMePaymentViewModel.FailPaymeConnectionMessage));
            Assert.True(_front.Said(ClickPaymentViewModel.FailClickConnectionMessage));
            Assert.True(_front.Said(ActionSelectorViewModel.FailPaymeConnectionMessage));
        }

        [Fact]
        public void Keypad_AllowsNineDigitsAndPaysWithNoneOrNine()
        {
            var model = new PayMePaymentViewModel(_front.AddOrder(new Order()).Id);

            Assert.False(model.BackspaceCommand.CanExecute(null));
            Assert.False(model.ClearCommand.CanExecute(null));
            // Paying is allowed with no digits but not with one to eight; the four digits dialed
            // below make PayCommand fail.
            Assert.True(model.PayCommand.CanExecute(null));

            Dial(model, "9012");
            Assert.True(model.BackspaceCommand.CanExecute(null));
            Assert.False(model.PayCommand.CanExecute(null));
            model.BackspaceCommand.Execute(null);
            Assert.Equal("901", model.Phone);

            Dial(model, "234567");
            // At nine digits the keypad refuses more input, and paying is allowed again.
            Assert.False(model.AddNumberCommand.CanExecute("8"));
            Assert.True(model.PayCommand.CanExecute(null));

            model.ClearCommand.Execute(null);
            Assert.Equal(string.Empty, model.Phone);
        }

        [Fact]
        public void ActionSelector_ClickCheck_ShowsFiscalErrorForEachProductWithoutIkpu()
        {
            var complete = _front.AddOrder(new Order());
            var withoutIkpu = _front.AddOrder(new Order());
            withoutIkpu.Items.Add(new OrderProductItem { Product = TestFront.Napkins, Price = 1000 });
            withoutIkpu.Items.Add(new OrderProductItem { Product = TestFront.Napkins, Price = 1000 });
            // The next window can't open here, so each attempt leaves one ErrorMessage; counting
            // these messages counts the windows tried.
            int WindowsTried() => _front.Messages.Count(m => m.Text == ActionSelectorViewModel.ErrorMessage);

            // A complete order goes on to the one Click payment window.
            new ActionSelectorViewModel(complete.Id).ClickButtonCommand.Execute(null);
            Assert.Equal(1, WindowsTried());

            // Each product without IKPU opens a fiscal error window, and the Click window is not opened.
            _front.Messages.Clear();
            new ActionSelectorViewModel(withoutIkpu.Id).ClickButtonCommand.Execute(null);
            // The two Napkins lines make 2; had the Click window been tried as well, the count
            // would be 3.
            Assert.Equal(2, WindowsTried());
        }

        [Fact]
        public void Configuration_ChecksAndSavesTheMenuServiceSettings()
        {
            var model = new PluginConfigurationViewModel(_front.ViewManager);
            Assert.Equal("http://127.0.0.1:18803/api/menu", model.MenuUrl);

            // The first check uses the config's tokens and succeeds; the second, with a wrong
            // organization token, fails. Each check adds one popup.
            model.CheckCommand.Execute(null);
            model.OrganizationToken = "wrong";
            model.CheckCommand.Execute(null);
            Assert.Equal(new[] { PluginConfigurationViewModel.CheckSucceededMessage, PluginConfigurationViewModel.CheckFailedMessage },
                _front.ViewManager.Popups.Select(p => p.Message));

            model.MenuToken = "saved-menu-token";
            model.SaveCommand.Execute(null);
            // Resetting makes the kernel reload the saved config file, so the asserts read what
            // SaveCommand stored, including the unchecked wrong token.
            ConfigDIController.Reset();
            Assert.Equal("wrong", ConfigDIController.Kernel.Get<IIxtanoConfig>().OrganizationToken);
            Assert.Equal("saved-menu-token", ConfigDIController.Kernel.Get<IIxtanoConfig>().MenuToken);
        }
    }
}
