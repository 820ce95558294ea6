-- Schema der ZalmeZo-Datenbank (PostgreSQL): Flüge, Buchungen und die Stored Procedure buchung.
CREATE TABLE fluege
(
    fl_nr integer PRIMARY KEY,
    fl_abflugort varchar(50),
    fl_zielort varchar(50)
);

CREATE TABLE buchungen
(
    bu_id serial PRIMARY KEY,
    bu_pid bigint NOT NULL,
    bu_fl_nr integer NOT NULL REFERENCES fluege
);

-- Legt eine Buchung an und gibt ihre Nummer zurück; ein unbekannter Flug verletzt den Fremdschlüssel.
CREATE FUNCTION buchung(pid bigint, flugnr bigint) RETURNS bigint AS
$$
    INSERT INTO buchungen (bu_pid, bu_fl_nr) VALUES (pid, flugnr) RETURNING bu_id::bigint;
$$ LANGUAGE sql;
