/*
 * Defines the Entity Framework Core session over a SQLite database holding per-user data (notes,
 * comments, bookmarks, highlights, settings) alongside book index, page and part rows. Callers
 * either pass ready-made options or use the parameterless constructor, in which case OnConfiguring
 * points the context at a file in the application's base directory. OnModelCreating sets each
 * entity's key and whether the database generates it. Every set lives in the same database, so one
 * SaveChanges call writes user and book rows together.
 */
using System;
using Microsoft.EntityFrameworkCore;
using MelroBex.Sqlite.DataModel;

namespace MelroBex.Sqlite.UserEngine;

public class SqliteDContextServiceUser : DbContext
{
    /// <summary>
    /// With no options given, the provider is chosen later in OnConfiguring, which opens the
    /// default file.
    /// </summary>
    public SqliteDContextServiceUser()
    { }

    /// <summary>
    /// Used when options are built elsewhere, such as by dependency injection or tests; if they
    /// already name a provider, the default file is skipped.
    /// </summary>
    public SqliteDContextServiceUser(DbContextOptions<SqliteDContextServiceUser> options)
        : base(options)
    {
    }

    public virtual DbSet<user_saves> user_saves { get; set; }
    public virtual DbSet<user_notes> user_notes { get; set; }
    /// <summary>
    /// global:: selects the user_comments class declared without a namespace.
    /// </summary>
    public virtual DbSet<global::user_comments> user_comments { get; set; }
    public virtual DbSet<user_fasil> user_fasil { get; set; }
    public virtual DbSet<user_favorites> user_favorites { get; set; }
    public virtual DbSet<user_info> user_info { get; set; }
    public virtual DbSet<user_search_text> user_search_text { get; set; }
    public virtual DbSet<user_text_colors> user_text_colors { get; set; }
    public virtual DbSet<User_BookMarks> User_BookMarks { get; set; }
    public virtual DbSet<settings> Settings { get; set; }
    public virtual DbSet<user_books_settings> User_Books_Settings { get; set; }
    public virtual DbSet<Books_Index> books_indexs { get; set; }
    public virtual DbSet<Books_Pages> books_pages { get; set; }
    public virtual DbSet<Books_Part> books_parts { get; set; }
    public virtual DbSet<masahef_download> masahef_download { get; set; }
    public virtual DbSet<highlights> highlights { get; set; }
    public virtual DbSet<markerRectangles> markerRectangles { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // IsConfigured is true when the injected options already set a provider, so the fallback
        // never overrides caller settings.
        if (!optionsBuilder.IsConfigured)
        {
            // The path is plain concatenation and relies on BaseDirectory ending with a separator,
            // e.g. C:\App\ gives Filename=C:\App\MelroBexUser.dll.
            optionsBuilder.UseSqlite("Filename=" + AppDomain.CurrentDomain.BaseDirectory + "MelroBexUser.dll");
        }
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // User tables use a single-column key filled by the database on insert; new rows leave it
        // at its default and read it back after SaveChanges.
        modelBuilder.Entity<user_info>(entity =>
        {
            entity.HasKey(e => e.user_info_id);
            entity.Property(e => e.user_info_id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<settings>(entity =>
        {
            entity.HasKey(e => e.setting_id);
            entity.Property(e => e.setting_id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<user_search_text>(entity =>
        {
            entity.HasKey(e => e.user_search_text_id);
            entity.Property(e => e.user_search_text_id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<user_notes>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<global::user_comments>(entity =>
        {
            entity.HasKey(e => e.user_comments_id);
            entity.Property(e => e.user_comments_id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<user_fasil>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<user_favorites>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<user_saves>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).ValueGeneratedOnAdd();
        });


        modelBuilder.Entity<user_text_colors>(entity =>
        {
            entity.HasKey(e => e.user_text_colors_id);
            entity.Property(e => e.user_text_colors_id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<User_BookMarks>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<user_books_settings>(entity =>
        {
            entity.HasKey(e => e.id);
            entity.Property(e => e.id).ValueGeneratedOnAdd();

        });

        modelBuilder.Entity<Books_Index>(entity =>
        {

            // The composite key lets one id repeat across books, e.g. id 5 in book 2 and id 5 in
            // book 3 are separate rows; since it is never generated, callers must set both parts.
            entity.HasKey(e => new { e.id, e.books_id });

            entity.Property(e => e.id).ValueGeneratedNever();
        });


        modelBuilder.Entity<Books_Pages>(entity =>
        {

            // Same scheme as Books_Index: the page Id is unique only within its Books_Id and is
            // always supplied by the caller.
            entity.HasKey(e => new { e.Id, e.Books_Id });

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<Books_Part>(entity =>
        {

            entity.HasKey(e => new { e.Id, e.Book_Id });

            // The key leads with Id, so this separate index serves lookups of all parts of one
            // book.
            entity.HasIndex(e => e.Book_Id);

            // SQLite gives these columns text affinity and does not enforce the 500 length.
            entity.Property(e => e.Name).HasColumnType("nvarchar (500)");

            entity.Property(e => e.Pdf_Url).HasColumnType("VARCHAR (500)");
        });
        modelBuilder.Entity<masahef_download>(entity =>
        {

            // Only the key is declared; value generation follows EF Core conventions for its type.
            entity.HasKey(e => e.masahef_id);


        });
        modelBuilder.Entity<highlights>(entity =>
        {
            entity.HasKey(e => e.id);
            entity.Property(e => e.id).ValueGeneratedOnAdd();
        });
        modelBuilder.Entity<markerRectangles>(entity =>
        {
            entity.HasKey(e => e.id);
            entity.Property(e => e.id).ValueGeneratedOnAdd();
        });
    }
}
