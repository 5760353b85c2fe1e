/*
 * Keeps a most-recent-first list of file paths, capped at ten, and mirrors it into the settings
 * store under one path and key. The constructor loads the stored list and then subscribes to
 * changes in it. Promote and Remove edit the list under one lock, write the whole list back and
 * announce the path on PathPromoted or PathRemoved. GetNextAvailableFile, Clear and FindChange all
 * make their edits through those two methods.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Configuration;

public class RecentFileList : DisposableBase, IRecentFileList
{
    private const int MAX_FILE_LIMIT = 10;
    private readonly IFileSystem _fileSystem;
    private readonly object _gate = new();
    private readonly string _key;
    private readonly SettingPath _path;
    private readonly Subject<string> _promotedSubject;
    private readonly List<string> _recentFiles = new(MAX_FILE_LIMIT);
    private readonly Subject<string> _removedSubject;
    private readonly IDirectState _settings;

    public RecentFileList(IPersisterSelector persisterSelector, SettingPath path, string key, IFileSystem? fileSystem = null)
    {
        if (persisterSelector == null)
        {
            throw new ArgumentNullException(nameof(persisterSelector));
        }

        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentException("Value cannot be null or empty.", nameof(key));
        }

        _settings = persisterSelector.AppSettings;
        _fileSystem = fileSystem ?? persisterSelector.FileSystem;
        _key = key;
        _path = path ?? throw new ArgumentNullException(nameof(path));

        AddDisposable(_promotedSubject = new Subject<string>());
        AddDisposable(_removedSubject = new Subject<string>());

        PathPromoted = _promotedSubject;
        PathRemoved = _removedSubject;

        // Reset runs before the subscription is made, so the list already holds the stored entries
        // when the first stored value is compared against it.
        Reset();

        _settings.SubscribeReadOnlyObservable<IList<string>>(_path, _key)
                 .Where(v => v != null)
                 .Subscribe(_ =>
                 {
                     FindChange();
                 })
                 .DisposeWith(this);
    }

    public IObservable<string> PathPromoted { get; }
    public IObservable<string> PathRemoved { get; }

    public IReadOnlyList<string> RecentFiles
    {
        get
        {
            lock (_gate)
            {
                // AsReadOnly wraps the list instead of copying it, so later edits show through the
                // returned view.
                return _recentFiles.AsReadOnly();
            }
        }
    }

    /// <summary>
    /// Returns the first path that exists on disk, or null if none does. Missing entries met before
    /// it are removed: for [a missing, b present, c missing] it returns b, drops a and leaves c
    /// unchecked.
    /// </summary>
    public string? GetNextAvailableFile()
    {
        lock (_gate)
        {
            var missingFiles = new List<string>();
            string? retVal = null;
            foreach (var file in _recentFiles)
            {
                if (_fileSystem.File.Exists(file))
                {
                    retVal = file;
                    break;
                }

                missingFiles.Add(file);
            }

            // Removal waits until after the loop because Remove changes the list being enumerated.
            foreach (var file in missingFiles)
            {
                Remove(file);
            }

            return retVal;
        }
    }

    public void Promote(string path)
    {
        lock (_gate)
        {
            if (_recentFiles.Contains(path))
            {
                _recentFiles.Remove(path);
            }

            // For example, [a, b, c] promoted with c becomes [c, a, b], and a new path on a full
            // list of ten pushes the oldest entry off the end.
            _recentFiles.Insert(0, path);

            while (_recentFiles.Count > MAX_FILE_LIMIT)
            {
                _recentFiles.RemoveAt(_recentFiles.Count - 1);
            }

            _settings.SetValue(_path, _key, _recentFiles);
            _promotedSubject.OnNext(path);
        }
    }

    public void Remove(string path)
    {
        lock (_gate)
        {
            // A path that is not in the list causes no write and no event.
            if (_recentFiles.Contains(path))
            {
                _recentFiles.Remove(path);
                _settings.SetValue(_path, _key, _recentFiles);
                _removedSubject.OnNext(path);
            }
        }
    }

    public void Clear()
    {
        lock (_gate)
        {
            // ToList takes a snapshot because Remove edits _recentFiles, and enumerating the list
            // directly would throw. Clearing n entries gives n writes and n PathRemoved events.
            foreach (var path in _recentFiles.ToList())
            {
                Remove(path);
            }
        }
    }

    /// <summary>
    /// Only the head of the stored list is compared with the current one. A non-empty stored list
    /// leads to at most one promote. An empty one removes every entry.
    /// </summary>
    private void FindChange()
    {
        // A stored list that already matches does nothing, for example one just written by Promote
        // or Remove. A stored [x, a, b] against a current [a, b] promotes x, while a stored [a, c]
        // against [a, b] changes nothing.
        if (_settings.TryGetValue(_path, _key, out IList<string>? v) &&
            v != null &&
            !v.SequenceEqual(_recentFiles))
        {
            if (v.Count > 0)
            {
                if (_recentFiles.Count == 0 ||
                    _recentFiles[0] != v[0])
                {
                    Promote(v[0]);
                }
            }
            else
            {
                var lostFiles = _recentFiles.Except(v)
                                            .ToList();
                foreach (var lostFile in lostFiles)
                {
                    Remove(lostFile);
                }
            }
        }
    }

    private void Reset()
    {
        _recentFiles.Clear();

        if (_settings.TryGetValue(_path, _key, out IList<string>? v) &&
            v != null)
        {
            // Null or empty stored entries are dropped while loading.
            _recentFiles.AddRange(v.Where(f => !string.IsNullOrEmpty(f)));
        }
    }
}
