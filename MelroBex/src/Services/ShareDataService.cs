/*
 * Connects a WPF window to the Windows share sheet. EnsureDataTransferManager must run first,
 * because it stores the window handle and subscribes to DataRequested, and Show and ShareFile rely
 * on both when they open the share UI. When Windows asks for content, the handler fills the
 * request with text, a web link or files according to the current ShareMode.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Mime;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.Graphics;
using System.Windows.Interop;
using Windows.ApplicationModel.Chat;
using static System.Net.Mime.MediaTypeNames;
using MelroBex.Properties;
using MelroBex.Helpers;

namespace MelroBex.Services;

public class ShareDataService
{
    private string Title = Resources.MushafWindows;
    private string Content = "";
    private ShareMode ShareMode;
    private List<IStorageItem> filesToShare;

    /// <summary>
    /// Interface ID passed by reference to GetForWindow to obtain the DataTransferManager bound to
    /// a desktop window handle.
    /// </summary>
    static readonly Guid _dtm_iid = new Guid(0xa5caee9b, 0x8708, 0x49d1, 0x8d, 0x36, 0x67, 0xd2, 0x5a, 0x8d, 0xa0, 0x0c);
    IDataTransferManagerInteropService interop = DataTransferManager.As<IDataTransferManagerInteropService>();
    nint hWnd;


    public ShareDataService(string title, string content, ShareMode shareMode)
    {
        Title = title;
        Content = content;
        ShareMode = shareMode;
    }

    public void EnsureDataTransferManager(Window window)
    {
        WindowInteropHelper helper = new WindowInteropHelper(window);
        hWnd = helper.Handle;
        Guid iid = _dtm_iid;
        // The manager is tied to this hWnd, which is why Show and ShareFile open the share UI with
        // the same stored handle.
        var dtm = WinRT.MarshalInterface<DataTransferManager>.FromAbi(interop.GetForWindow(hWnd, ref iid));

        dtm.DataRequested += DataTransferManager_DataRequested;
    }

    void DataTransferManager_DataRequested(DataTransferManager sender, DataRequestedEventArgs args)
    {
        args.Request.Data.Properties.Title = Title; // <- this is REQUIRED!!!!

        switch (ShareMode)
        {
            case ShareMode.Text:
                args.Request.Data.SetText(Content);
                break;
            case ShareMode.Weblink:
                // Content must parse as an absolute URI here. Otherwise the Uri constructor throws
                // inside the event handler.
                args.Request.Data.SetWebLink(new Uri(Content));
                break;
            case ShareMode.StorageItem:
                args.Request.Data.SetStorageItems(filesToShare);
                break;
        }
    }

    public void Show()
    {
        this.interop.ShowShareUIForWindow(hWnd);
    }

    public async void ShareFile(string fileName)
    {
        // The list is filled only on the first call. Later calls keep sharing that first file even
        // when fileName differs.
        if (filesToShare == null)
        {
            filesToShare = new List<IStorageItem>();
        
            // The await finishes before the share UI opens, so the file is already in the list
            // when DataRequested fires. Because the method is async void, the caller cannot await
            // it or catch its exceptions.
            var file = await StorageFile.GetFileFromPathAsync(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName);

            filesToShare.Add(file);
        }

        ShareMode = ShareMode.StorageItem;
        this.interop.ShowShareUIForWindow(hWnd);
    }
}
