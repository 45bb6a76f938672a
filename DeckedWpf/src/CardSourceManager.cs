using System;
using System.ComponentModel;
using System.Windows.Media;
using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// A price source as the pages show it.
    /// </summary>
    public class UiPriceSource {
        public UiPriceSource(CardPriceSource src) {
            Source = src;
        }

        public CardPriceSource Source { get; }
        public string Name => Source == null ? "" : Source.name;
        public ImageSource Icon => Source == null ? null : WpfCardDb.Instance.GetPriceIcon(Source);
    }

    /// <summary>
    /// The price sources of the card data and the one selected, kept in MyConfig.PriceSource.
    /// </summary>
    public class CardSourceManager : INotifyPropertyChanged {
        public static CardSourceManager Instance { get; } = new CardSourceManager();

        public CardPriceSourceManager Sources => WpfCardDb.Instance.Prices;

        /// <summary>
        /// The configured source, or the first one when the configured id is unknown.
        /// </summary>
        public CardPriceSource SelectedSource {
            get { return Sources.getSourceById(MyConfig.Instance.PriceSource) ?? Sources.getSource(0); }
            set {
                MyConfig.Instance.PriceSource = value.sourceId;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSource)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedUiSource)));
            }
        }

        public UiPriceSource SelectedUiSource => new UiPriceSource(SelectedSource);

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
