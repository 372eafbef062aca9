using System;
using Ninject;
using NinjectKernel;
using Resto.Front.Api;

namespace PayMePlugin.Views.PaymentWaiting {
    /// <summary>
    /// Модель окна ожидания оплаты: показывает сумму заказа; оплату дальше ведут воркеры.
    /// </summary>
    public class PaymentWaitingViewModel : BaseViewModel {
        private decimal _sum;

        /// <summary>
        /// Сумма заказа
        /// </summary>
        public decimal Sum {
            get { return _sum; }
            set {
                _sum = value;
                OnPropertyChanged(nameof(Sum));
            }
        }

        /// <summary>
        /// Closes the view session; the queued order stays with the workers.
        /// </summary>
        public RelayCommand CloseCommand {
            get => new RelayCommand((view) => WindowDIController.GetViewController().CloseSession());
        }

        /// <param name="orderId">ID текущего заказа</param>
        public PaymentWaitingViewModel(Guid orderId) {
            // Read once, as the payment view models read it.
            Sum = PluginDIController.Kernel.Get<IOperationService>().GetOrderById(orderId).ResultSum;
        }
    }
}
