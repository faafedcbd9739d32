using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace EnglishTools;
using System.Windows;


/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow
{
  /// <summary>
  /// The seed comes from the hash of a fresh Guid instead of the default time-based seed.
  /// </summary>
  private static readonly Random Rand = new Random(Guid.NewGuid().GetHashCode());

  /// <summary>
  /// Holds the trimmed, non-blank lines in file order. Random builds a separate list, so this order
  /// is never changed.
  /// </summary>
  private readonly ObservableCollection<string> _lines = new ObservableCollection<string>();

  public MainWindow()
  {
    this.InitializeComponent();

    this.PathTextbox.Text = @"C:\work\english\english.txt";

    // The default file is read in Loaded, once the window is up, rather than in the constructor.
    this.Loaded += this.MainWindow_Loaded;

  }

  private void MainWindow_Loaded(object sender, RoutedEventArgs e)
  {
    this.Read(this.PathTextbox.Text);
  }

  private void OnBrowseButtonClicked(object sender, RoutedEventArgs e)
  {
    var dialog = new OpenFileDialog
    {
      DefaultExt = ".txt",
      Filter = "Text files (*.txt)|*.txt",
      RestoreDirectory = true
    };

    if (dialog.ShowDialog(this) == true)
    {
      this.PathTextbox.Text = dialog.FileName;
      this.Read(dialog.FileName);
    }

  }

  private void Show(IList<string> source)
  {
    // The index is zero-based and padded to four digits, so the third line shows as "0002. text".
    this.LinesListBox.ItemsSource = source
      .Select((v, i) => $"{i:D4}. {v}")
      .ToList();
  }


  private void Read(string path)
  {
    // Clearing first makes a new file replace the old lines. If opening fails, a message says why,
    // and the list is left empty while the ListBox keeps its previous items.
    this._lines.Clear();
    try
    {
      using (var reader = new StreamReader(path))
      {
        string line = reader.ReadLine();
        while (line != null)
        {
          // Trimming first makes whitespace-only lines count as blank, so they are skipped.
          line = line.Trim();
          if (line.Length > 0)
          {
            this._lines.Add(line);
          }
          line = reader.ReadLine();

        }
      }
    }
    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
    {
      MessageBox.Show(this, ex.Message);
      return;
    }

    this.Show(this._lines);

  }

  private void OnSortButtonClicked(object sender, RoutedEventArgs e)
  {
    this.Show(this._lines);
  }

  private void OnRandomButtonClicked(object sender, RoutedEventArgs e)
  {
    var permutation = Random(this._lines);
    this.Show(permutation);

  }

  /// <summary>
  /// Returns a random permutation of source
  /// </summary>
  private IList<string> Random(IList<string> source)
  {
    var result = new List<string>();
    // The first n+1 entries form the pool of positions not yet picked. With an empty source, n is
    // -1 and the loop never runs.
    var indexes = Enumerable.Range(0, source.Count()).ToArray();
    int n = indexes.Length - 1;
    while (n >= 0)
    {
      int i = Rand.Next(0, n + 1); // random integer in range [0,n], the whole pool
      int index = indexes[i];  // random element for indexes
      string selected = source[index];
      // Moving the last pool entry into the used slot keeps the pool contiguous, so each position
      // is taken exactly once.
      indexes[i] = indexes[n]; // last element will be available for next selection
      n--;                     // decrement range
      result.Add(selected);    // add selected element to result
    }
    return result;
  }

}
