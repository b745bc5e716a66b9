/*
 * Maps a local SQLite database into Entity Framework Core: each DbSet exposes one table, and
 * OnModelCreating states each entity's key, column types, defaults and its one explicit
 * relationship. Instances either get options from the caller through the options constructor, or
 * fall back to a SQLite file beside the executable when OnConfiguring sees no provider configured.
 * EF Core builds the model from OnModelCreating once per context type and caches it, so edits
 * there affect every instance but not a database file that already exists. Most keys here are
 * marked as never generated, so callers must supply them when inserting.
 */
using System;
using MelroBex.Sqlite.DataModel;
using Microsoft.EntityFrameworkCore;

namespace MelroBex.Sqlite.Engine;

/// <summary>
/// Entity types come from MelroBex.Sqlite.DataModel. Most are configured in OnModelCreating, and
/// several map a column to a property of the same name. The context holds tracked state, so one
/// instance should not be shared across concurrent operations.
/// </summary>
public class SqliteDContextService : DbContext
{
    /// <summary>
    /// With no options passed, the provider is chosen later in OnConfiguring, which points at the
    /// SQLite file beside the application.
    /// </summary>
    public SqliteDContextService()
    {
    }

    /// <summary>
    /// Options passed here (for example from dependency injection) set the provider, so
    /// OnConfiguring sees IsConfigured as true and leaves them unchanged.
    /// </summary>
    public SqliteDContextService(DbContextOptions<SqliteDContextService> options)
        : base(options)
    {
    }

    /// <summary>
    /// Each set is virtual so a derived context or test double can override it. Each is named after
    /// its entity type, which C# permits because the enclosing class has a different name.
    /// </summary>
    public virtual DbSet<audio_reciters> audio_reciters { get; set; }

    public virtual DbSet<audio_reciters_trans_name> audio_reciters_trans_name { get; set; }

    public virtual DbSet<audio_timing> audio_timing { get; set; }

    public virtual DbSet<audio_tracks> audio_tracks { get; set; }

    /// <summary>
    /// aya gets no HasKey call in OnModelCreating, so its key comes from EF Core's key-discovery
    /// convention on its id property.
    /// </summary>
    public virtual DbSet<aya> aya { get; set; }

    /// <summary>
    /// Rows are identified by the three-part key set in OnModelCreating, not by a single id.
    /// </summary>
    public virtual DbSet<aya_to_aya_hafs> aya_to_aya_hafs { get; set; }

    public virtual DbSet<tafseer_maudoi> tafseer_maudoi { get; set; }

    public virtual DbSet<ayah> ayah { get; set; }

    public virtual DbSet<ayah_madina> ayah_madina { get; set; }

    public virtual DbSet<ayah_lines_rectangle> ayah_lines_rectangle { get; set; }

    public virtual DbSet<ayah_marker_rectangle> ayah_marker_rectangle { get; set; }

    public virtual DbSet<ayah_topic> ayah_topic { get; set; }

    public virtual DbSet<book_author> book_author { get; set; }

    public virtual DbSet<book_translator> book_translator { get; set; }

    /// <summary>
    /// This is the only set whose type name starts with a capital letter; the table name follows
    /// the property name Books.
    /// </summary>
    public virtual DbSet<Books> Books { get; set; }

    public virtual DbSet<books_category> books_category { get; set; }

    public virtual DbSet<books_trans_type> books_trans_type { get; set; }

    public virtual DbSet<books_type> books_type { get; set; }

    public virtual DbSet<category> category { get; set; }

    public virtual DbSet<category_translation> category_translation { get; set; }

    public virtual DbSet<fixed_pages> fixed_pages { get; set; }

    public virtual DbSet<fixed_pages_translation> fixed_pages_translation { get; set; }

    public virtual DbSet<hizb> hizb { get; set; }

    public virtual DbSet<hizb_trans_name> hizb_trans_name { get; set; }

    public virtual DbSet<languages> languages { get; set; }

    public virtual DbSet<masahef> masahef { get; set; }

    public virtual DbSet<masahef_trans_name> masahef_trans_name { get; set; }

    public virtual DbSet<page> page { get; set; }

    public virtual DbSet<page_lessons> page_lessons { get; set; }

    public virtual DbSet<part> part { get; set; }

    public virtual DbSet<sura_translations> sura_translations { get; set; }

    public virtual DbSet<part_surahs> part_surahs { get; set; }

    public virtual DbSet<part_trans_name> part_trans_name { get; set; }

    public virtual DbSet<person> person { get; set; }

    public virtual DbSet<person_translation> person_translation { get; set; }

    public virtual DbSet<quarter> quarter { get; set; }

    public virtual DbSet<quarter_first_ayah> quarter_first_ayah { get; set; }

    public virtual DbSet<quarter_trans_name> quarter_trans_name { get; set; }

    public virtual DbSet<rewaya> rewaya { get; set; }

    public virtual DbSet<rewaya_trans_name> rewaya_trans_name { get; set; }

    public virtual DbSet<surah> surah { get; set; }

    public virtual DbSet<surah_aliases> surah_aliases { get; set; }

    public virtual DbSet<surah_header_rectangle> surah_header_rectangle { get; set; }

    public virtual DbSet<surah_intro> surah_intro { get; set; }
    public virtual DbSet<reciters_without_timings> reciters_without_timings { get; set; }
    /// <summary>
    /// The key for this set is book_Id, set near the end of OnModelCreating.
    /// </summary>
    public virtual DbSet<catagory_AlomQuran> catagory_AlomQuran { get; set; }


    /// <summary>
    /// Runs for each context instance before its first database use, after any options from the
    /// constructor have been applied.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Without this check, options supplied by the caller would be overridden by the default
        // file below.
        if (!optionsBuilder.IsConfigured)
        {
            // BaseDirectory normally ends with a path separator, so the file name is appended
            // directly, giving "Filename=<base directory>MelroBexV2.dll". Microsoft.Data.Sqlite
            // accepts Filename as a connection-string keyword for the database path, whatever
            // extension the file has.
            optionsBuilder.UseSqlite($"Filename={AppDomain.CurrentDomain.BaseDirectory}MelroBexV2.dll");
        }
    }


    /// <summary>
    /// Most blocks follow the same pattern: set the key, mark it as never generated, then give
    /// column types and timestamp defaults. SQLite treats declared types such as "varchar (256)"
    /// only as type affinity and does not enforce the length, so these sizes matter only in
    /// generated schema and are not checked on save.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<audio_reciters>(entity =>
        {
            // A single-column key: EF Core's change tracker rejects two tracked audio_reciters
            // instances with the same audio_reciters_id.
            entity.HasKey(e => e.audio_reciters_id);

            // ValueGeneratedNever makes EF Core send the key exactly as set. A new entity left at
            // the CLR default (0 for an int key) is inserted with that value, and a second such
            // entity in the same context conflicts in the change tracker.
            entity.Property(e => e.audio_reciters_id).ValueGeneratedNever();
            // "varchar (256)" gives the column TEXT affinity in SQLite; a longer string is still
            // stored without truncation.
            entity.Property(e => e.name).HasColumnType("varchar (256)");
            entity.Property(e => e.rewaya_id).HasColumnType("varchar (256)");
            entity.Property(e => e.short_name).HasColumnType("varchar (256)");
            entity.Property(e => e.short_name).ValueGeneratedNever();
            entity.Property(e => e.tracks_base_url).HasColumnType("varchar (255)");
            entity.Property(e => e.image_url).HasColumnType("varchar (300)");
            // "int (11)" carries INTEGER affinity in SQLite; the (11) has no effect on stored
            // values.
            entity.Property(e => e.order_number).HasColumnType("int (11)");
            // HasDefaultValueSql makes EF Core treat the value as generated on add. When the
            // property still holds its CLR default on insert (null for a string), EF Core leaves
            // the column out of the INSERT and the database default is stored. IsRequired makes
            // the column NOT NULL in generated schema.
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // deleted_date has no default and is not required, so a new row keeps it null unless
            // the caller sets it.
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            // The default applies only on insert; EF Core does not refresh updated_date on later
            // updates unless the caller sets it.
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<audio_reciters_trans_name>(entity =>
        {
            entity.HasKey(e => e.audio_reciters_trans_name_id);

            entity.Property(e => e.audio_reciters_trans_name_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.reciter_translated_name).HasColumnType("varchar (300)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        // Only the key is configured here; every other column keeps the mapping EF Core infers
        // from the property types.
        modelBuilder.Entity<audio_timing>(entity =>
        {
            entity.HasKey(e => e.audio_timing_id);

            entity.Property(e => e.audio_timing_id).ValueGeneratedNever();
        });

        modelBuilder.Entity<audio_tracks>(entity =>
        {
            entity.HasKey(e => e.audio_tracks_id);

            entity.Property(e => e.audio_tracks_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.url).HasColumnType("varchar (300)");
        });

        // This block has no HasKey, unlike the others, so the key rests on convention, and the
        // mapping fails at model build if the property is not discovered as one.
        modelBuilder.Entity<aya>(entity =>
        {
            // The key is never generated, so each aya is inserted with whatever id the caller
            // assigns.
            entity.Property(e => e.id).ValueGeneratedNever();
            entity.Property(e => e.page_id).HasColumnType("varchar (11)");
            // search_text and text share the same declared type; storing a separate search column
            // lets queries match against it without touching the displayed text.
            entity.Property(e => e.search_text).HasColumnType("varchar (5000)");
            entity.Property(e => e.text).HasColumnType("varchar (5000)");
        });

        modelBuilder.Entity<aya_to_aya_hafs>(entity =>
        {
            // The composite key's order is ayaId, suraId, rewaya_id, and Find must receive values
            // in that order, e.g. Find(5, 2, 1) means ayaId 5, suraId 2, rewaya_id 1. The same
            // ayaId and suraId may repeat as long as rewaya_id differs.
            entity.HasKey(e => new { e.ayaId, e.suraId, e.rewaya_id });
        });

        modelBuilder.Entity<ayah>(entity =>
        {
            entity.HasKey(e => e.ayah_id);

            entity.Property(e => e.ayah_id).ValueGeneratedNever();
            // ayah_number_hafs is NOT NULL and stored as text with varchar (11) affinity, so
            // numeric comparisons in queries compare strings unless converted.
            entity.Property(e => e.ayah_number_hafs).IsRequired().HasColumnType("varchar (11)");
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.page_id).HasColumnType("varchar (11)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.uthmani_text).HasColumnType("varchar (5000)");
        });

        modelBuilder.Entity<ayah_lines_rectangle>(entity =>
        {
            entity.HasKey(e => e.ayah_lines_rectangle_id);

            entity.Property(e => e.ayah_lines_rectangle_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // The four coordinates are required text columns, so a row missing any of x1, x2, y1
            // or y2 is rejected by the NOT NULL constraint.
            entity.Property(e => e.x1).IsRequired().HasColumnType("varchar");
            entity.Property(e => e.x2).IsRequired().HasColumnType("varchar");
            entity.Property(e => e.y1).IsRequired().HasColumnType("varchar");
            entity.Property(e => e.y2).IsRequired().HasColumnType("varchar");
        });

        modelBuilder.Entity<ayah_marker_rectangle>(entity =>
        {
            entity.HasKey(e => e.ayah_marker_rectangle_id);

            entity.Property(e => e.ayah_marker_rectangle_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.x1).IsRequired().HasColumnType("varchar");
            entity.Property(e => e.x2).IsRequired().HasColumnType("varchar");
            entity.Property(e => e.y1).IsRequired().HasColumnType("varchar");
            entity.Property(e => e.y2).IsRequired().HasColumnType("varchar");
        });

        modelBuilder.Entity<ayah_topic>(entity =>
        {
            entity.HasKey(e => e.ayah_topic_id);

            entity.Property(e => e.ayah_topic_id).ValueGeneratedNever();
            // The property is ayah_topic1 because C# forbids a member named the same as its
            // enclosing type; HasColumnName maps it back to the ayah_topic column.
            entity.Property(e => e.ayah_topic1).HasColumnName("ayah_topic").HasColumnType("varchar (5000)");
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<book_author>(entity =>
        {
            entity.HasKey(e => e.book_author_id);

            entity.Property(e => e.book_author_id).ValueGeneratedNever();
        });

        modelBuilder.Entity<book_translator>(entity =>
        {
            entity.HasKey(e => e.book_translator_id);

            entity.Property(e => e.book_translator_id).ValueGeneratedNever();
        });

        modelBuilder.Entity<Books>(entity =>
        {
            entity.HasKey(e => e.books_id);

            // int(11) is INTEGER affinity in SQLite, matching how the integer key is stored.
            entity.Property(e => e.books_id).HasColumnType("int(11)").ValueGeneratedNever();
        });

        modelBuilder.Entity<books_category>(entity =>
        {
            // The key includes books_category_id along with both linked ids, so uniqueness is on
            // all three together: two rows with the same category_id and books_id but different
            // books_category_id are both allowed.
            entity.HasKey(e => new { e.books_category_id, e.category_id, e.books_id });
        });

        modelBuilder.Entity<books_trans_type>(entity =>
        {
            entity.HasKey(e => e.books_trans_type_id);

            entity.Property(e => e.books_trans_type_id).ValueGeneratedNever();
            entity.Property(e => e.book_type).HasColumnType("varchar (300)");
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<books_type>(entity =>
        {
            entity.HasKey(e => e.books_type_id);

            entity.Property(e => e.books_type_id).ValueGeneratedNever();
            entity.Property(e => e.book_type).HasColumnType("varchar (300)");
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<category>(entity =>
        {
            entity.HasKey(e => e.category_id);

            entity.Property(e => e.category_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            entity.Property(e => e.photo).HasColumnType("varchar (200)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<category_translation>(entity =>
        {
            entity.HasKey(e => e.category_translation_id);

            entity.Property(e => e.category_translation_id).ValueGeneratedNever();
            // category is required text, so every category_translation row must carry a non-null
            // category string.
            entity.Property(e => e.category).IsRequired().HasColumnType("varchar (255)");
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<fixed_pages>(entity =>
        {
            entity.HasKey(e => e.fixed_pages_id);

            entity.Property(e => e.fixed_pages_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            entity.Property(e => e.slug).HasColumnType("varchar (255)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<fixed_pages_translation>(entity =>
        {
            entity.HasKey(e => e.fixed_pages_translation_id);

            entity.Property(e => e.fixed_pages_translation_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            // locale and title are both required; a translation row without either fails on
            // insert.
            entity.Property(e => e.locale).IsRequired().HasColumnType("varchar (255)");
            entity.Property(e => e.title).IsRequired().HasColumnType("varchar (255)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<hizb>(entity =>
        {
            entity.HasKey(e => e.hizb_id);

            entity.Property(e => e.hizb_id).ValueGeneratedNever();
        });

        modelBuilder.Entity<hizb_trans_name>(entity =>
        {
            entity.HasKey(e => e.hizb_trans_name_id);

            entity.Property(e => e.hizb_trans_name_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // varchar (45) is not enforced by SQLite, so longer translations still save.
            entity.Property(e => e.translation).HasColumnType("varchar (45)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<languages>(entity =>
        {
            entity.HasKey(e => e.languages_id);

            entity.Property(e => e.languages_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.latin_name).HasColumnType("varchar (300)");
            entity.Property(e => e.local_name).HasColumnType("varchar (300)");
            entity.Property(e => e.short_name).HasColumnType("varchar (45)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<masahef>(entity =>
        {
            entity.HasKey(e => e.masahef_id);

            entity.Property(e => e.masahef_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.downloading_url).HasColumnType("varchar (300)");
            entity.Property(e => e.image_url).HasColumnType("varchar (300)");
            entity.Property(e => e.short_name).HasColumnType("varchar (45)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<masahef_trans_name>(entity =>
        {
            entity.HasKey(e => e.masahef_trans_name_id);

            entity.Property(e => e.masahef_trans_name_id).ValueGeneratedNever();
            entity.Property(e => e.translation).HasColumnType("varchar (300)");
        });

        modelBuilder.Entity<page>(entity =>
        {
            entity.HasKey(e => e.page_id);

            entity.Property(e => e.page_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<page_lessons>(entity =>
        {
            entity.HasKey(e => e.page_lessons_id);

            entity.Property(e => e.page_lessons_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // Like ayah_topic1, page_lessons1 avoids clashing with its class name and is mapped to
            // the page_lessons column.
            entity.Property(e => e.page_lessons1).HasColumnName("page_lessons").HasColumnType("varchar (5000)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<part>(entity =>
        {
            entity.HasKey(e => e.part_id);
            // Only the key is configured; part has no timestamp columns configured here.
            entity.Property(e => e.part_id).ValueGeneratedNever();
        });

        modelBuilder.Entity<part_surahs>(entity =>
        {
            // part_surahs uses its own single id as key rather than a part and surah pair, so
            // nothing here stops the same pairing appearing twice.
            entity.HasKey(e => e.part_surahs_id);

            entity.Property(e => e.part_surahs_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<part_trans_name>(entity =>
        {
            entity.HasKey(e => e.part_name_id);

            entity.Property(e => e.part_name_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.translation).HasColumnType("varchar (300)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<person>(entity =>
        {
            entity.HasKey(e => e.person_id);

            entity.Property(e => e.person_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // date_of_dead is plain text with no default or required rule, so it may be null.
            entity.Property(e => e.date_of_dead).HasColumnType("varchar");
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            entity.Property(e => e.slug).HasColumnType("varchar (255)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<person_translation>(entity =>
        {
            entity.HasKey(e => e.person_translation_id);

            entity.Property(e => e.person_translation_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.deleted_date).HasColumnType("varchar");
            entity.Property(e => e.name).IsRequired().HasColumnType("varchar (255)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // This is the only relationship configured in this model: each person_translation
            // points at one person through person_id, and person.person_translation lists them.
            // Cascade means that when a person is deleted through this context, tracked
            // translations are deleted too, and schema created from this model gets ON DELETE
            // CASCADE on the foreign key.
            entity.HasOne(d => d.person_).WithMany(p => p.person_translation)
                .HasForeignKey(d => d.person_id)
                .OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<quarter>(entity =>
        {
            entity.HasKey(e => e.quarter_id);

            entity.Property(e => e.quarter_id).ValueGeneratedNever();
        });

        modelBuilder.Entity<quarter_first_ayah>(entity =>
        {
            entity.HasKey(e => e.quarter_first_ayah_id);

            entity.Property(e => e.quarter_first_ayah_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<quarter_trans_name>(entity =>
        {
            entity.HasKey(e => e.quarter_trans_name_id);

            entity.Property(e => e.quarter_trans_name_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.translation).HasColumnType("varchar (300)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<rewaya>(entity =>
        {
            entity.HasKey(e => e.rewaya_id);

            entity.Property(e => e.rewaya_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.short_name).HasColumnType("varchar (45)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<rewaya_trans_name>(entity =>
        {
            entity.HasKey(e => e.rewaya_trans_name_id);

            entity.Property(e => e.rewaya_trans_name_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // translation is required here, while masahef_trans_name, part_trans_name and
            // quarter_trans_name leave theirs nullable.
            entity.Property(e => e.translation).IsRequired().HasColumnType("varchar (300)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<surah>(entity =>
        {
            entity.HasKey(e => e.surah_id);

            entity.Property(e => e.surah_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.search_text).HasColumnType("varchar (300)");
            entity.Property(e => e.title_uthmani).HasColumnType("varchar (45)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<surah_aliases>(entity =>
        {
            entity.HasKey(e => e.surah_aliases_id);

            entity.Property(e => e.surah_aliases_id).ValueGeneratedNever();
            entity.Property(e => e.alias_name).HasColumnType("varchar (100)");
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.footnote).HasColumnType("varchar (5000)");
            entity.Property(e => e.transliteration_name).HasColumnType("varchar (100)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        modelBuilder.Entity<surah_header_rectangle>(entity =>
        {
            entity.HasKey(e => e.surah_header_rectangle_id);

            entity.Property(e => e.surah_header_rectangle_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // Unlike the ayah rectangles, these coordinates are not required, so a header
            // rectangle may have null bounds.
            entity.Property(e => e.x1).HasColumnType("varchar");
            entity.Property(e => e.x2).HasColumnType("varchar");
            entity.Property(e => e.y1).HasColumnType("varchar");
            entity.Property(e => e.y2).HasColumnType("varchar");
        });

        modelBuilder.Entity<surah_intro>(entity =>
        {
            entity.HasKey(e => e.surah_intro_id);

            entity.Property(e => e.surah_intro_id).ValueGeneratedNever();
            entity.Property(e => e.creation_date).IsRequired().HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
            // intro_text is optional; a surah_intro row can exist with no text.
            entity.Property(e => e.intro_text).HasColumnType("varchar (5000)");
            entity.Property(e => e.updated_date).HasColumnType("varchar").HasDefaultValueSql("'CURRENT_TIMESTAMP'");
        });

        // The entities from here on set only a key, named as shown; with no ValueGeneratedNever,
        // EF Core's default value-generation convention for each key's type applies, and column
        // types follow the property types.
        modelBuilder.Entity<ayah_madina>(entity => { entity.HasKey(e => e.ID); });
        modelBuilder.Entity<tafseer_maudoi>(entity => { entity.HasKey(e => e.tafseer_maudoi_Id); });
        modelBuilder.Entity<reciters_without_timings>(entity => { entity.HasKey(e => e.reciters_without_timings_id); });
        // sura_translations is keyed explicitly on id, while aya, which also uses id, relies on
        // convention.
        modelBuilder.Entity<sura_translations>(entity => { entity.HasKey(e => e.id); });
        // book_Id is the key here, so each catagory_AlomQuran row stands for a distinct book_Id; a
        // second row with the same value conflicts in the change tracker.
        modelBuilder.Entity<catagory_AlomQuran>(entity => { entity.HasKey(e => e.book_Id); });
    }
}
